using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rule set for the 15 by 15 cross: builds the 52-space ring, four 5-space home columns, the goal
/// slots in the centre and four bases, and decides legal moves, captures and reaching the goal.
/// </summary>
public class LudoClassic : GameManager {

    /// <summary>
    /// Popups shown while every piece is in its base, and when a piece can leave it.
    /// </summary>
    protected int allInBasePopup = 0, goOutPopup = 4;

    public override void SetRolls(int[] result) {
        currRoll = result;
        checkingRoll = 0;

        // Consecutive all-six rolls accumulate extra turns; any other roll resets the count to
        // zero.
        bool allSixes = true;
        for (int i = 0; i < result.Length; i++) {
            if (result[i] != 6)
                allSixes = false;
        }
        if (allSixes)
            additionalMoves++;
        else
            additionalMoves = 0;

        StartCoroutine(ResolveRolls());
    }

    /// <summary>
    /// Shared ring of 52 spaces, 13 to a colour; each player's path is this ring started at a
    /// different offset.
    /// </summary>
    private Space[] commonSpaces = new Space[52];

    private Space[,] colorSpaces = new Space[4, 5];

    #region Game setup
    protected override void PrepareGame() {
        // A piece leaves its base only on a roll of 6.
        GameManager.toMoveOut = 6;

        for (int i = 0; i < 4; i++) {
            dice[i] = Instantiate(dicePrefab[i], new Vector3(0f, 0f, -1f), Quaternion.identity, this.transform).GetComponent<Dice>();
            dice[i].gameObject.SetActive(false);
        }

        // Board grid step in world units: 15 squares of 0.6 fill 9 of the 10 units of width.
        float dist = 0.6f;

        // Bases are 2 by 2 in the corners, as in SorryGerman.
        allBases[2, 0] = new Space(dist * 3.75f, -dist * 3.75f);
        allBases[2, 1] = new Space(dist * 5.25f, -dist * 3.75f);
        allBases[2, 2] = new Space(dist * 3.75f, -dist * 5.25f);
        allBases[2, 3] = new Space(dist * 5.25f, -dist * 5.25f);

        allBases[3, 0] = new Space(-dist * 5.25f, -dist * 3.75f);
        allBases[3, 1] = new Space(-dist * 3.75f, -dist * 3.75f);
        allBases[3, 2] = new Space(-dist * 5.25f, -dist * 5.25f);
        allBases[3, 3] = new Space(-dist * 3.75f, -dist * 5.25f);

        allBases[0, 0] = new Space(-dist * 5.25f, dist * 5.25f);
        allBases[0, 1] = new Space(-dist * 3.75f, dist * 5.25f);
        allBases[0, 2] = new Space(-dist * 5.25f, dist * 3.75f);
        allBases[0, 3] = new Space(-dist * 3.75f, dist * 3.75f);

        allBases[1, 0] = new Space(dist * 3.75f, dist * 5.25f);
        allBases[1, 1] = new Space(dist * 5.25f, dist * 5.25f);
        allBases[1, 2] = new Space(dist * 3.75f, dist * 3.75f);
        allBases[1, 3] = new Space(dist * 5.25f, dist * 3.75f);

        // Each pass fills one space on each side of the four arms, going round the board in
        // SorryGerman's direction; the tips of the arms are set below.
        for (int i = 0; i < 6; i++) {
            commonSpaces[i] = new Space((7 - i) * dist, -dist);
            commonSpaces[i + 6] = new Space(dist, -(2 + i) * dist);
            commonSpaces[i + 13] = new Space(-dist, -(7 - i) * dist);
            commonSpaces[i + 19] = new Space(-(2 + i) * dist, -dist);
            commonSpaces[i + 26] = new Space(-(7 - i) * dist, dist);
            commonSpaces[i + 32] = new Space(-dist, (2 + i) * dist);
            commonSpaces[i + 39] = new Space(dist, (7 - i) * dist);
            commonSpaces[i + 45] = new Space((2 + i) * dist, dist);
        }
        commonSpaces[12] = new Space(0, -7 * dist);
        commonSpaces[25] = new Space(-7 * dist, 0);
        commonSpaces[38] = new Space(0, 7 * dist);
        commonSpaces[51] = new Space(7 * dist, 0);

        // Home columns run along the middle of each colour's arm, from the outer end inward.
        for (int i = 0; i < colorSpaces.GetLength(1); i++) {
            colorSpaces[2, i] = new Space((6 - i) * dist, 0);
            colorSpaces[3, i] = new Space(0, -(6 - i) * dist);
            colorSpaces[0, i] = new Space(-(6 - i) * dist, 0);
            colorSpaces[1, i] = new Space(0, (6 - i) * dist);
        }

        // Four goal slots for each colour in its side of the centre square.
        for (int i = 0; i < allEnds.GetLength(1); i++) {
            float along = (i < 2 ? 0.9f : 0.5f) * dist, across = (i % 2 == 0 ? 0.25f : -0.25f) * dist;
            allEnds[2, i] = new Space(along, across);
            allEnds[3, i] = new Space(across, -along);
            allEnds[0, i] = new Space(-along, across);
            allEnds[1, i] = new Space(across, along);
        }

        for (int p = 0; p < 4; p++) {
            ways[p] = new List<Space>();
        }

        // Each path starts 13 spaces further round the ring: player 2 at 1, player 3 at 14,
        // player 0 at 27, player 1 at 40. It takes 51 ring spaces, so it leaves the ring at the
        // tip of its own arm, next to its home column.
        for (int w = 0; w < 51; w++) {
            ways[2].Add(commonSpaces[(w + 1) % commonSpaces.Length]);
            ways[3].Add(commonSpaces[(w + 14) % commonSpaces.Length]);
            ways[0].Add(commonSpaces[(w + 27) % commonSpaces.Length]);
            ways[1].Add(commonSpaces[(w + 40) % commonSpaces.Length]);
        }
        // Home spaces are appended after the 51 ring spaces, so a path has 56 entries; one step
        // past the last reaches a goal slot.
        for (int w = 0; w < 4; w++) {
            for (int e = 0; e < colorSpaces.GetLength(1); e++)
                ways[w].Add(colorSpaces[w, e]);
        }

        for (int c = 0; c < 4; c++) {
            for (int i = 0; i < 4; i++) {
                allPieces[c, i] = Instantiate(piecePrefab[c],
                    Vector3.zero, Quaternion.identity, this.transform).GetComponent<Piece>();
                allPieces[c, i].SetColor(c);
                allPieces[c, i].SetSpace(allBases[c, i], 0.7f + (i + c) % 4 * 0.1f, 1.5f);
                allPieces[c, i].gameObject.SetActive(isActive[c]);
            }
        }
    }
    #endregion

    #region Move logic
    protected override bool CheckAvailableMoves() {
        UncheckAll();

        int currentRoll = currRoll[checkingRoll];
        for (int i = 0; i < 4; i++) {
            Space currSpace = allPieces[currentPlayer, i].GetSpace();
            // A piece in its base can only be brought out, and only when the start space holds
            // none of the player's own pieces.
            if (currSpace == allBases[currentPlayer, 0] || currSpace == allBases[currentPlayer, 1]
                || currSpace == allBases[currentPlayer, 2] || currSpace == allBases[currentPlayer, 3]) {
                if (currentRoll == toMoveOut && CanStart(currentPlayer)) {
                    allPieces[currentPlayer, i].SetCheck(true,
                        !ways[currentPlayer][0].isSafe && GetPiece(ways[currentPlayer][0], false) != null,
                        true, false, false);
                }
            // Pieces already in a goal slot never move again.
            } else if (currSpace != allEnds[currentPlayer, 0] && currSpace != allEnds[currentPlayer, 1]
                && currSpace != allEnds[currentPlayer, 2] && currSpace != allEnds[currentPlayer, 3]) {
                CanMakeMove(allPieces[currentPlayer, i]);
            }
        }

        // Leaving the base is offered but not compulsory.
        if (allPieces[currentPlayer, 0].CanGoOut() || allPieces[currentPlayer, 1].CanGoOut() ||
            allPieces[currentPlayer, 2].CanGoOut() || allPieces[currentPlayer, 3].CanGoOut()) {
            HUD.instance.ShowInfo(goOutPopup, colors[currentPlayer]);
        } else if (currentRoll == toMoveOut) {
            HUD.instance.ShowInfo(8, colors[currentPlayer]);
        }

        bool hasChecks = false;
        for (int i = 0; i < 4; i++)
            if (allPieces[currentPlayer, i].GetCheck())
                hasChecks = true;
        return hasChecks;
    }

    private bool CanMakeMove(Piece p) {
        int roll = currRoll[checkingRoll];
        int pos = ways[currentPlayer].IndexOf(p.GetSpace());

        // Move ends on the path: never on an own piece; another colour there is captured unless
        // the space is safe.
        if (pos + roll < ways[currentPlayer].Count) {
            if (HoldsOwnPiece(ways[currentPlayer][pos + roll]))
                return false;

            Piece landed = GetPiece(ways[currentPlayer][pos + roll], false);
            p.SetCheck(true,
                landed != null && !landed.GetSpace().isSafe,
                false,
                false,
                (pos + roll >= ways[currentPlayer].Count - numDice * 6));
            return true;
        }

        // One step past the last home space reaches a goal slot, by exact count only.
        if (pos + roll == ways[currentPlayer].Count) {
            p.SetCheck(true, false, false, true, false);
            return true;
        }

        return false;
    }

    private bool CanStart(int player) {
        return !HoldsOwnPiece(ways[player][0]);
    }

    private bool HoldsOwnPiece(Space s) {
        for (int p = 0; p < 4; p++) {
            if (allPieces[currentPlayer, p].GetSpace() == s)
                return true;
        }

        return false;
    }
    #endregion

    #region Moving Coroutines

    public override IEnumerator Move(Piece p) {
        UncheckAll();

        Space space = p.GetSpace();

        if (space == allBases[currentPlayer, 0] || space == allBases[currentPlayer, 1]
            || space == allBases[currentPlayer, 2] || space == allBases[currentPlayer, 3]) {
            // Leaving the base captures any piece on the start space before occupying it.
            CheckHit(ways[currentPlayer][0]);
            p.SetSpace(ways[currentPlayer][0], 1.00f, 1.5f);
            p.SetProgress(0.25f / ways[currentPlayer].Count);

            PlaySound(exitNestClip);

            yield return new WaitForSeconds(0.5f);
        } else {

            int progress = ways[currentPlayer].IndexOf(space);

            for (int i = 1; i <= currRoll[checkingRoll]; i++) {
                // The step after the last path space takes the piece to a free goal slot; the
                // player wins when no goal slot remains.
                if (ways[currentPlayer].Count == progress + i) {
                    p.SetSpace(GetFreeEnd(p.GetColor()), 1.00f, 1.5f);
                    p.SetProgress(0.25f);
                    p.SetScale(0.75f);

                    PlaySound(startMoveClip);

                    yield return new WaitForSeconds(0.5f);

                    PlaySound(pieceEndClip);

                    if (GetFreeEnd(currentPlayer) == null) {
                        ShowWinner(currentPlayer);
                        yield return new WaitForSeconds(1f);
                    } else {
                        HUD.instance.ShowInfo(25, colors[currentPlayer]);
                        homerunBonus = true;
                    }

                    yield return new WaitForSeconds(0.5f);
                } else {

                    // Only the final landing space captures; pieces passed over are left alone.
                    if (i == currRoll[checkingRoll]) {
                        CheckHit(ways[currentPlayer][progress + i]);
                    }
                    p.SetSpace(ways[currentPlayer][progress + i], 1.00f, 1.5f);

                    PlaySound(startMoveClip);

                    yield return new WaitForSeconds(0.5f);

                    if (i < currRoll[checkingRoll]) {
                        PlaySound(endMoveClip[Random.Range(0, endMoveClip.Length)]);
                    } else {
                        p.SetProgress(0.25f * (progress + i) / ways[currentPlayer].Count);
                        if (p.GetSpace().isSafe)
                            HUD.instance.ShowInfo(24, colors[currentPlayer]);
                    }
                }
            }
        }
        PlaySound(endMove2Clip);

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(AfterMove());
    }

    /// <summary>
    /// Sends another colour's piece on the space back to a free base space of its own colour and
    /// grants the capture bonus; on a safe space nothing is captured.
    /// </summary>
    public void CheckHit(Space s) {
        Piece p = GetPiece(s, false);
        if (p != null && !s.isSafe) {
            p.SetSpace(GetFreeBase(p.GetColor()), 1.00f, 1.5f);
            p.SetProgress(0.00f);

            HUD.instance.ShowInfo(17, colors[currentPlayer]);

            PlaySound(captureClip);
            hitBonus = true;
        }
    }

    #endregion

    #region Actions in beginning of round

    protected override void BeforeRoll() {
        // No free base space means every piece is still in its base.
        if (GetFreeBase(currentPlayer) == null)
            HUD.instance.ShowInfo(allInBasePopup, colors[currentPlayer]);
    }

    #endregion
}
