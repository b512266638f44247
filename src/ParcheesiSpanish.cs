/*
 * Builds a four-colour Spanish Parcheesi board and runs its turn rules on top of GameManager.
 * PrepareGame lays out base slots, a 68-square shared ring, seven-square colour lanes and goal
 * slots, then joins them into one 71-square path per colour in ways and places the tokens.
 * SetRolls stores the dice, turns each six into a seven when IsAllOut holds for the current
 * player, and diverts a third straight all-sixes roll to ThreeSixes. CheckAvailableMoves marks the
 * legal tokens for currRoll[checkingRoll] through CanMakeMove and CanStart. Move walks a chosen
 * token square by square, settles captures and blockades in CheckHit, and chains the 20 and 10
 * square bonus moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParcheesiSpanish : GameManager
{
    protected override void PrepareGame()
    {
        // A die showing exactly 5 is what CheckAvailableMoves requires before a token may leave
        // its base.
        GameManager.toMoveOut = 5;

        // Crear los dados
        for (int i = 0; i < 4; i++)
        {
            // All four dice spawn at the same point at z = -1 and start hidden.
            dice[i] = Instantiate(dicePrefab[i], new Vector3(0f, 0f, -1f), Quaternion.identity, transform).GetComponent<Dice>();
            dice[i].gameObject.SetActive(false);
        }

        // Preparar casas
        float dist = 0.76f;
        // Each colour's four base slots form a 2-by-2 square at 3.5 and 5 times dist from both
        // axes: colour 0 upper-left, 1 upper-right, 2 lower-right, 3 lower-left. For example,
        // allBases[2, 0] lands at (2.66, -2.66).
        allBases[2, 0] = new Space(dist * 3.5f, -dist * 3.5f);
        allBases[2, 1] = new Space(dist * 5f, -dist * 3.5f);
        allBases[2, 2] = new Space(dist * 3.5f, -dist * 5f);
        allBases[2, 3] = new Space(dist * 5f, -dist * 5f);
        allBases[3, 0] = new Space(-dist * 5f, -dist * 3.5f);
        allBases[3, 1] = new Space(-dist * 3.5f, -dist * 3.5f);
        allBases[3, 2] = new Space(-dist * 5f, -dist * 5f);
        allBases[3, 3] = new Space(-dist * 3.5f, -dist * 5f);
        allBases[0, 0] = new Space(-dist * 5f, dist * 5f);
        allBases[0, 1] = new Space(-dist * 3.5f, dist * 5f);
        allBases[0, 2] = new Space(-dist * 5f, dist * 3.5f);
        allBases[0, 3] = new Space(-dist * 3.5f, dist * 3.5f);
        allBases[1, 0] = new Space(dist * 3.5f, dist * 5f);
        allBases[1, 1] = new Space(dist * 5f, dist * 5f);
        allBases[1, 2] = new Space(dist * 3.5f, dist * 3.5f);
        allBases[1, 3] = new Space(dist * 5f, dist * 3.5f);

        // Preparar casillas
        dist = 0.44f;
        // Each pass fills one square on each of eight straight runs of eight. The four-value Space
        // form gives every square two coordinate pairs that differ only across the track (2 versus
        // 3.2 times dist). Indices 16, 33, 50 and 67 are skipped here and set below, so the ring
        // splits into four 17-square quarters.
        for (int j = 0; j < 8; j++)
        {
            commonSpaces[j] = new Space((10.4f - j) * dist, 2f * dist, (10.4f - j) * dist, 3.2f * dist);
            commonSpaces[j + 8] = new Space(2f * dist, (3.4f + j) * dist, 3.2f * dist, (3.4f + j) * dist);
            commonSpaces[j + 17] = new Space(-dist * 2f, (10.4f - j) * dist, -dist * 3.2f, (10.4f - j) * dist);
            commonSpaces[j + 25] = new Space(-(3.4f + j) * dist, 2f * dist, -(3.4f + j) * dist, 3.2f * dist);
            commonSpaces[j + 34] = new Space(-(10.4f - j) * dist, -dist * 2f, -(10.4f - j) * dist, -dist * 3.2f);
            commonSpaces[j + 42] = new Space(-dist * 2f, -(3.4f + j) * dist, -dist * 3.2f, -(3.4f + j) * dist);
            commonSpaces[j + 51] = new Space(2f * dist, -(10.4f - j) * dist, 3.2f * dist, -(10.4f - j) * dist);
            commonSpaces[j + 59] = new Space((3.4f + j) * dist, -dist * 2f, (3.4f + j) * dist, -dist * 3.2f);
        }
        // These four squares sit on the axes at the far end of each arm, each just outside one
        // colour lane: 16 beside lane 0 at the top, 33 beside lane 3 on the left, 50 beside lane 2
        // at the bottom, and 67 beside lane 1 on the right.
        commonSpaces[16] = new Space(-dist * 0.6f, 10.4f * dist, 0.6f * dist, 10.4f * dist);
        commonSpaces[33] = new Space(-10.4f * dist, -dist * 0.6f, -10.4f * dist, 0.6f * dist);
        commonSpaces[50] = new Space(0.6f * dist, -10.4f * dist, -dist * 0.6f, -10.4f * dist);
        commonSpaces[67] = new Space(10.4f * dist, 0.6f * dist, 10.4f * dist, -dist * 0.6f);
        // There are twelve safe squares, three per 17-square quarter at offsets 4, 11 and 16.
        // Offset 4 of each quarter (4, 21, 38, 55) is also where a colour's path begins.
        commonSpaces[4].isSafe = commonSpaces[11].isSafe = commonSpaces[16].isSafe = commonSpaces[21].isSafe = commonSpaces[28].isSafe = commonSpaces[33].isSafe = commonSpaces[38].isSafe = commonSpaces[45].isSafe = commonSpaces[50].isSafe = commonSpaces[55].isSafe = commonSpaces[62].isSafe = commonSpaces[67].isSafe = true;
        // Each lane runs seven squares from 9.4 down to 3.4 times dist along one axis toward the
        // centre, with k = 0 being the square next to the ring.
        for (int k = 0; k < colorSpaces.GetLength(1); k++)
        {
            colorSpaces[2, k] = new Space(0.6f * dist, -(9.4f - k) * dist, -dist * 0.6f, -(9.4f - k) * dist);
            colorSpaces[3, k] = new Space(-(9.4f - k) * dist, -dist * 0.6f, -(9.4f - k) * dist, 0.6f * dist);
            colorSpaces[0, k] = new Space(-dist * 0.6f, (9.4f - k) * dist, 0.6f * dist, (9.4f - k) * dist);
            colorSpaces[1, k] = new Space((9.4f - k) * dist, 0.6f * dist, (9.4f - k) * dist, -dist * 0.6f);
        }

        // Preparar las salidas/puertas/cuevas
        dist = 0.45f;
        float spread = 0.5f;
        // Slot 3 is the single inner goal position; slots 0 to 2 lie one step further out, spread
        // sideways by spread.
        allEnds[1, 3] = new Space(dist, 0f);
        allEnds[1, 0] = new Space(dist + spread, -spread);
        allEnds[1, 1] = new Space(dist + spread, 0f);
        allEnds[1, 2] = new Space(dist + spread, spread);
        allEnds[2, 3] = new Space(0f, -dist);
        allEnds[2, 0] = new Space(-spread, -dist - spread);
        allEnds[2, 1] = new Space(0f, -dist - spread);
        allEnds[2, 2] = new Space(spread, -dist - spread);
        allEnds[3, 3] = new Space(-dist, 0f);
        allEnds[3, 0] = new Space(-dist - spread, spread);
        allEnds[3, 1] = new Space(-dist - spread, 0f);
        allEnds[3, 2] = new Space(-dist - spread, -spread);
        allEnds[0, 3] = new Space(0f, dist);
        allEnds[0, 0] = new Space(spread, dist + spread);
        allEnds[0, 1] = new Space(0f, dist + spread);
        allEnds[0, 2] = new Space(-spread, dist + spread);

        // Preparar recorridos
        for (int l = 0; l < 4; l++)
        {
            ways[l] = new List<Space>();
        }
        // Each colour walks 64 ring squares from its own start, wrapping with the modulo, and
        // stops on the square outside its lane; colour 0, for example, goes 21 through 67 and then
        // 0 through 16. Colour 1 needs no modulo because 4 + 63 = 67 is the last index.
        for (int m = 0; m < 64; m++)
        {
            ways[1].Add(commonSpaces[m + 4]);
            ways[0].Add(commonSpaces[(m + 21) % commonSpaces.Length]);
            ways[3].Add(commonSpaces[(m + 38) % commonSpaces.Length]);
            ways[2].Add(commonSpaces[(m + 55) % commonSpaces.Length]);
        }
        // Appending the lane gives every path 64 + 7 = 71 squares. An index equal to Count means
        // the goal, which is not a square in the list.
        for (int n = 0; n < 4; n++)
        {
            for (int e = 0; e < colorSpaces.GetLength(1); e++)
            {
                ways[n].Add(colorSpaces[n, e]);
            }
        }

        // Crear las fichas
        for (int c = 0; c < 4; c++)
        {
            for (int i = 0; i < 4; i++)
            {
                // The second SetSpace argument cycles through 0.7, 0.8, 0.9 and 1.0 across a
                // colour's tokens; for example, c = 2 and i = 3 give (5 % 4) * 0.1 + 0.7 = 0.8.
                // Tokens of colours switched off in isActive are created but hidden.
                allPieces[c, i] = Instantiate(piecePrefab[c], Vector3.zero, Quaternion.identity, transform).GetComponent<Piece>();
                allPieces[c, i].SetColor(c);
                allPieces[c, i].SetSpace(allBases[c, i], 0.7f + (i + c) % 4 * 0.1f, 1.5f);
                allPieces[c, i].gameObject.SetActive(GameManager.isActive[c]);
            }
        }
    }

    public override void SetRolls(int[] result)
    {
        // Working on a copy means the +1 below never alters the caller's array. Setting
        // checkingRoll to 0 makes the first die the one CheckAvailableMoves and Move read.
        currRoll = new int[result.Length];
        result.CopyTo(currRoll, 0);
        checkingRoll = 0;

        // An empty result leaves allSixes true and counts as an all-sixes roll.
        bool allSixes = true;
        for (int i = 0; i < result.Length; i++)
        {
            // allSixes stays true only if every die shows 6.
            if (result[i] != 6)
            {
                allSixes = false;
                continue;
            }
            if (!IsAllOut(currentPlayer))
            {
                continue;
            }
            // The info message fires once for each die that is turned into a seven.
            currRoll[i] += 1;
            HUD.instance.ShowInfo(11, GameManager.colors[currentPlayer]);
        }

        if (allSixes)
        {
            // additionalMoves counts consecutive all-six rolls; the third one (count 3) resets it
            // and runs ThreeSixes instead of resolving the dice, and any roll containing a non-six
            // resets it to 0.
            additionalMoves++;
            if (additionalMoves > 2)
            {
                additionalMoves = 0;
                StartCoroutine(ThreeSixes());
                return;
            }
        }
        else
        {
            additionalMoves = 0;
        }
        StartCoroutine(ResolveRolls());
    }

    private IEnumerator ThreeSixes()
    {
        // A value of -1 leaves no die selected while the penalty plays out.
        checkingRoll = -1;
        // Only a token outside its lane is punished. With 71 squares, index 63 gives 71 - 63 = 8 >
        // 7 and goes home, while index 64, the first lane square, gives 7 and is spared.
        // lastMovedPiece is null after a token reaches the goal, so that token is skipped too.
        if (lastMovedPiece != null && ways[currentPlayer].Count - ways[currentPlayer].IndexOf(lastMovedPiece.GetSpace()) > colorSpaces.GetLength(1))
        {
            Space space = lastMovedPiece.GetSpace();
            // Once the flag is cleared, any token still on the square is re-placed with 0 as its
            // third argument, the same handling Move gives a square a token has just left.
            space.isBlockade = false;
            lastMovedPiece.SetSpace(GetFreeBase(currentPlayer), 1f, 1.5f);
            lastMovedPiece.SetProgress(0f);
            if (GetPiece(space) != null)
            {
                GetPiece(space).SetSpace(space, 1f, 0f);
                GameManager.PlaySound(blockadeOffClip);
            }
            HUD.instance.ShowInfo(16, GameManager.colors[currentPlayer]);
            GameManager.PlaySound(captureClip);
            yield return new WaitForSeconds(0.25f);
        }
        yield return new WaitForSeconds(0.75f);
        StartCoroutine(NextPlayer());
    }

    protected override bool CheckAvailableMoves()
    {
        // Earlier marks are cleared so that only this die's legal tokens end up checked. The
        // result is read back from those marks, not from CanMakeMove's return value.
        UncheckAll();
        int currentRoll = currRoll[checkingRoll];
        for (int i = 0; i < 4; i++)
        {
            Space space = allPieces[currentPlayer, i].GetSpace();
            // A token in base can only enter on the start square ways[c][0] with a 5, and only if
            // CanStart allows it. hit is set when GetPiece with everyColor false finds a token
            // there.
            if (space == allBases[currentPlayer, 0] || space == allBases[currentPlayer, 1] || space == allBases[currentPlayer, 2] || space == allBases[currentPlayer, 3])
            {
                if (currentRoll == GameManager.toMoveOut && CanStart(currentPlayer))
                {
                    bool hit = GetPiece(ways[currentPlayer][0], everyColor: false) != null;
                    allPieces[currentPlayer, i].SetCheck(showCheck: true, hit, show: true, end: false, next: false);
                }
                continue;
            }
            // Tokens in goal slots are never marked.
            if (space == allEnds[currentPlayer, 0] || space == allEnds[currentPlayer, 1] || space == allEnds[currentPlayer, 2] || space == allEnds[currentPlayer, 3])
            {
                continue;
            }
            CanMakeMove(allPieces[currentPlayer, i]);
        }

        // Only allow the piece of coming out
        if (allPieces[currentPlayer, 0].CanGoOut() || allPieces[currentPlayer, 1].CanGoOut() || allPieces[currentPlayer, 2].CanGoOut() || allPieces[currentPlayer, 3].CanGoOut())
        {
            // Because some token can leave its base, every other token is unmarked, which forces
            // entering.
            for (int j = 0; j < 4; j++)
            {
                if (!allPieces[currentPlayer, j].CanGoOut())
                {
                    allPieces[currentPlayer, j].SetCheck(showCheck: false, hit: false, show: false, end: false, next: false);
                }
            }
            HUD.instance.ShowInfo(7, GameManager.colors[currentPlayer]);
        }
        else if (currentRoll == GameManager.toMoveOut)
        {
            // This is a 5 that no token can use to enter.
            HUD.instance.ShowInfo(8, GameManager.colors[currentPlayer]);
        }

        // Only allow the piece of unblock a blockade
        if (currentRoll == 6 || currentRoll == 7)
        {
            // On a 6 or 7, if any token can break a blockade, tokens whose square is not a
            // blockade are unmarked. A 6 or 7 never triggers the entering rule above while
            // toMoveOut is 5.
            if (allPieces[currentPlayer, 0].CanUnblock() || allPieces[currentPlayer, 1].CanUnblock() || allPieces[currentPlayer, 2].CanUnblock() || allPieces[currentPlayer, 3].CanUnblock())
            {
                for (int k = 0; k < 4; k++)
                {
                    if (!allPieces[currentPlayer, k].GetSpace().isBlockade)
                    {
                        allPieces[currentPlayer, k].SetCheck(showCheck: false, hit: false, show: false, end: false, next: false);
                    }
                }
                HUD.instance.ShowInfo(21, GameManager.colors[currentPlayer]);
            }
        }

        bool result = false;
        for (int l = 0; l < 4; l++)
        {
            if (allPieces[currentPlayer, l].GetCheck())
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Tests one token against the current die and marks it when legal; a space not on the path
    /// leaves pos at 0.
    /// </summary>
    private bool CanMakeMove(Piece p)
    {
        int pos = 0;
        // This is a linear search for the token's index on its colour's path.
        for (int i = 0; i < ways[currentPlayer].Count; i++)
        {
            if (ways[currentPlayer][i] == p.GetSpace())
            {
                pos = i;
                break;
            }
        }
        // For a normal move, every square from pos + 1 up to the destination must be free of
        // blockades; for example, pos 10 with a 4 checks indices 11 to 14.
        if (pos + currRoll[checkingRoll] < ways[currentPlayer].Count)
        {
            for (int j = 1; j <= currRoll[checkingRoll]; j++)
            {
                if (ways[currentPlayer][j + pos].isBlockade)
                {
                    return false;
                }
            }
            Piece piece = GetPiece(ways[currentPlayer][pos + currRoll[checkingRoll]]);
            // An own-colour token on the destination is only allowed on a safe square, where
            // CheckHit makes the pair a blockade. hit is set for any occupant. next marks
            // destinations within the last numDice * 6 squares; with two dice that is index 59 or
            // later of 71.
            if (piece != null && !piece.GetSpace().isSafe && piece.GetColor() == p.GetColor())
            {
                return false;
            }
            p.SetCheck(showCheck: true, hit: piece != null, show: false, end: false, next: pos + currRoll[checkingRoll] >= ways[currentPlayer].Count - GameManager.numDice * 6);
            return true;
        }
        // An exact count onto the goal is allowed; here the blockade test skips the last step,
        // since index pos + roll is past the path.
        if (pos + currRoll[checkingRoll] == ways[currentPlayer].Count)
        {
            // For example, pos 66 with a 5 reaches 71 and tests only indices 67 to 70.
            for (int k = 1; k < currRoll[checkingRoll]; k++)
            {
                if (ways[currentPlayer][k + pos].isBlockade)
                {
                    return false;
                }
            }
            p.SetCheck(showCheck: true, hit: false, show: false, end: true, next: false);
            return true;
        }
        // A roll that overshoots the goal leaves the token unmarked.
        return false;
    }

    private bool CanStart(int player)
    {
        int count = 0;
        for (int i = 0; i < 4; i++)
        {
            // Counts the current player's tokens already standing on the start square.
            if (allPieces[currentPlayer, i].GetSpace() == ways[player][0])
            {
                count++;
            }
        }
        // count == 1 lets a token enter alongside one own token even though a blockade exists.
        return count == 1 || !ways[player][0].isBlockade;
    }

    public override IEnumerator Move(Piece p)
    {
        UncheckAll();
        Space space = p.GetSpace();
        if (space == allBases[currentPlayer, 0] || space == allBases[currentPlayer, 1] || space == allBases[currentPlayer, 2] || space == allBases[currentPlayer, 3])
        {
            lastMovedPiece = p;
            // CheckHit runs before the token is placed, so GetPiece still sees only the previous
            // occupant. Progress is stored as 0.25 * index / Count, and entering stores 0.25 /
            // Count, as for index 1.
            CheckHit(ways[currentPlayer][0]);
            p.SetSpace(ways[currentPlayer][0], 1f, 1.5f);
            p.SetProgress(0.25f / ways[currentPlayer].Count);
            GameManager.PlaySound(exitNestClip);
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            // If the square is not on the path, progress stays 0, as in CanMakeMove.
            int progress = 0;
            for (int i = 0; i < ways[currentPlayer].Count; i++)
            {
                if (ways[currentPlayer][i] == space)
                {
                    progress = i;
                    break;
                }
            }
            // The token advances one square per pass so that each step is animated and sounded.
            for (int j = 1; j <= currRoll[checkingRoll]; j++)
            {
                // Landing on index Count means reaching the goal. CanMakeMove only marks this with
                // an exact count, so it happens on the last step.
                if (ways[currentPlayer].Count == progress + j)
                {
                    // Clearing lastMovedPiece keeps ThreeSixes from sending a finished token home.
                    // The player wins when GetFreeEnd finds no free goal slot; otherwise
                    // homerunBonus queues the 10-square bonus below.
                    lastMovedPiece = null;
                    p.SetSpace(GetFreeEnd(p.GetColor()), 1f, 1.5f);
                    p.SetProgress(0.25f);
                    p.SetScale(0.75f);
                    GameManager.PlaySound(startMoveClip);
                    yield return new WaitForSeconds(0.5f);
                    GameManager.PlaySound(pieceEndClip);
                    if (GetFreeEnd(currentPlayer) == null)
                    {
                        ShowWinner(currentPlayer);
                        yield return new WaitForSeconds(1f);
                    }
                    else
                    {
                        HUD.instance.ShowInfo(25, GameManager.colors[currentPlayer]);
                        homerunBonus = true;
                    }
                    yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    lastMovedPiece = p;
                    if (j == currRoll[checkingRoll])
                    {
                        // A capture or a new blockade is settled only on the final square.
                        CheckHit(ways[currentPlayer][progress + j]);
                    }
                    else if (GetPiece(ways[currentPlayer][progress + j]) != null)
                    {
                        // A square that is only passed over has isBlockade raised while the token
                        // stands there and lowered after the pause. CanMakeMove already refused
                        // paths through real blockades, so no lasting flag is lost.
                        ways[currentPlayer][progress + j].isBlockade = true;
                    }
                    p.SetSpace(ways[currentPlayer][progress + j], 1f, 1.5f);
                    GameManager.PlaySound(startMoveClip);
                    yield return new WaitForSeconds(0.5f);
                    if (j < currRoll[checkingRoll])
                    {
                        GameManager.PlaySound(endMoveClip[Random.Range(0, endMoveClip.Length)]);
                        ways[currentPlayer][progress + j].isBlockade = false;
                    }
                    else
                    {
                        // For example, landing on index 35 of 71 stores 0.25 * 35 / 71 ≈ 0.123.
                        p.SetProgress(0.25f * (progress + j) / ways[currentPlayer].Count);
                        if (p.GetSpace().isSafe)
                        {
                            HUD.instance.ShowInfo(23, GameManager.colors[currentPlayer]);
                        }
                    }
                }
                if (j == 1)
                {
                    // After the first step, the square left behind loses any blockade, and a token
                    // still there is re-placed with a third argument of 0.
                    space.isBlockade = false;
                    if (GetPiece(space) != null)
                    {
                        GetPiece(space).SetSpace(space, 1f, 0f);
                        GameManager.PlaySound(blockadeOffClip);
                    }
                }
            }
        }
        GameManager.PlaySound(endMove2Clip);
        yield return new WaitForSeconds(0.5f);
        // A capture sets the roll to 20 and, if the capturing token is among the legal ones, moves
        // it straight away; otherwise the turn continues through AfterMove. lastMovedPiece is set
        // here because every move that calls CheckHit assigns it.
        if (hitBonus && GameManager.hitBonusRule)
        {
            hitBonus = false;
            currRoll[checkingRoll] = 20;
            if (CheckAvailableMoves())
            {
                if (lastMovedPiece.GetCheck())
                {
                    HUD.instance.ShowInfo(18, GameManager.colors[currentPlayer]);
                    StartCoroutine(Move(lastMovedPiece));
                }
                else
                {
                    StartCoroutine(AfterMove());
                }
            }
            else
            {
                StartCoroutine(AfterMove());
            }
        }
        else if (homerunBonus && GameManager.homerunBonusRule)
        {
            // Reaching the goal gives 10 squares that the player picks. A human selects a marked
            // token, a computer player goes through MakeMove, and AfterMove is not started here.
            homerunBonus = false;
            currRoll[checkingRoll] = 10;
            if (CheckAvailableMoves())
            {
                HUD.instance.ShowInfo(26, GameManager.colors[currentPlayer]);
                if (!IsHuman())
                {
                    MakeMove();
                }
            }
            else
            {
                StartCoroutine(AfterMove());
            }
        }
        else
        {
            StartCoroutine(AfterMove());
        }
    }

    public void CheckHit(Space s)
    {
        // A blockade is reached here when a token enters onto its start square beside one own
        // token, as CanStart permits. The token GetPiece returns with everyColor false is sent
        // home. The remaining token is re-placed with the flag briefly lowered, and the flag stays
        // raised for the new pair.
        if (s.isBlockade)
        {
            Piece piece = GetPiece(s, everyColor: false);
            piece.SetSpace(GetFreeBase(piece.GetColor()), 1f, 1.5f);
            piece.SetProgress(0f);
            HUD.instance.ShowInfo(17, GameManager.colors[currentPlayer]);
            GameManager.PlaySound(captureClip);
            hitBonus = true;
            s.isBlockade = false;
            GetPiece(s).SetSpace(s, 1f, 0f);
            s.isBlockade = true;
            return;
        }
        Piece occupant = GetPiece(s);
        if (occupant == null)
        {
            return;
        }
        // On a safe square the two tokens share it as a blockade, whatever their colours;
        // elsewhere the occupant goes home and hitBonus is set. Own-colour occupants never reach
        // the capture step, because CanMakeMove rejects them on unsafe squares.
        if (s.isSafe)
        {
            s.isBlockade = true;
            HUD.instance.ShowInfo(19, GameManager.colors[currentPlayer]);
            GameManager.PlaySound(blockadeOnClip);
            return;
        }
        occupant.SetSpace(GetFreeBase(occupant.GetColor()), 1f, 1.5f);
        occupant.SetProgress(0f);
        HUD.instance.ShowInfo(17, GameManager.colors[currentPlayer]);
        GameManager.PlaySound(captureClip);
        hitBonus = true;
    }

    protected override void BeforeRoll()
    {
        // ThreeSixes and CheckHit use GetFreeBase to find an empty base slot for a token sent
        // home. A null here therefore means all four slots are taken and every token is still in
        // base.
        if (GetFreeBase(currentPlayer) == null)
        {
            HUD.instance.ShowInfo(3, GameManager.colors[currentPlayer]);
        }
    }

    /// <summary>
    /// The shared ring of 68 squares; each colour's path uses 64 of them.
    /// </summary>
    private Space[] commonSpaces = new Space[68];

    /// <summary>
    /// One seven-square lane per colour, indexed as [colour, step].
    /// </summary>
    private Space[,] colorSpaces = new Space[4, 7];
}
