/*
 * Sets up and runs one board variant of the shared GameManager: four colors, each with four base
 * slots, a 40-space track shared by all and a private row of end spaces. PrepareGame builds the
 * coordinates and every player's path once. Each roll then passes through SetRolls;
 * CheckAvailableMoves marks the pieces that may move; Move walks the chosen piece step by step,
 * captures on landing and hands control to AfterMove. A piece's position is found by looking up
 * its Space reference in its path list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SorryGerman : GameManager {

    /// <summary>
    /// Consecutive all-six rolls raise additionalMoves, and any other roll resets it to 0; an empty
    /// result counts as all sixes.
    /// </summary>
    public override void SetRolls(int[] result) {
        currRoll = result;
        checkingRoll = 0;

        bool allSixes = true;
        for (int i = 0; i < result.Length; i++) {
            if (result[i] != 6)
                allSixes = false;
        }
        if (allSixes)
            additionalMoves++;

        if (!allSixes)
            additionalMoves = 0;

        StartCoroutine(ResolveRolls());
    }

    private Space[] commonSpaces = new Space[40];

    #region Game setup
    protected override void PrepareGame() {
        GameManager.toMoveOut = 6;

        for (int i = 0; i < 4; i++) {
            dice[i] = Instantiate(dicePrefab[i],
                new Vector3(0f, 0f, -1f),
                Quaternion.identity, this.transform).GetComponent<Dice>();
            dice[i].gameObject.SetActive(false);
        }

        // Each base is a 2x2 block near one corner: color 0 at negative x and positive y, 1 at
        // positive x and y, 2 at positive x and negative y, 3 at negative x and y. With dist 0.75,
        // the slots sit 2.625 and 3.375 from the axes.
        float dist = 0.75f;

        // Quarters 
        allBases[2, 0] = new Space(dist * 3.5f, -dist * 3.5f);
        allBases[2, 1] = new Space(dist * 4.5f, -dist * 3.5f);
        allBases[2, 2] = new Space(dist * 3.5f, -dist * 4.5f);
        allBases[2, 3] = new Space(dist * 4.5f, -dist * 4.5f);

        allBases[3, 0] = new Space(-dist * 4.5f, -dist * 3.5f);
        allBases[3, 1] = new Space(-dist * 3.5f, -dist * 3.5f);
        allBases[3, 2] = new Space(-dist * 4.5f, -dist * 4.5f);
        allBases[3, 3] = new Space(-dist * 3.5f, -dist * 4.5f);

        allBases[0, 0] = new Space(-dist * 4.5f, dist * 4.5f);
        allBases[0, 1] = new Space(-dist * 3.5f, dist * 4.5f);
        allBases[0, 2] = new Space(-dist * 4.5f, dist * 3.5f);
        allBases[0, 3] = new Space(-dist * 3.5f, dist * 3.5f);

        allBases[1, 0] = new Space(dist * 3.5f, dist * 4.5f);
        allBases[1, 1] = new Space(dist * 4.5f, dist * 4.5f);
        allBases[1, 2] = new Space(dist * 3.5f, dist * 3.5f);
        allBases[1, 3] = new Space(dist * 4.5f, dist * 3.5f);

        // Each pass fills one space per quarter q. Indices q*10 to q*10+4 run inward along one
        // arm, q*10+5 to q*10+8 run outward along the next arm, and q*10+9, set after the loop, is
        // the turn space on the axis. For example, index 0 is (3.75, -0.75) and index 9 is (0,
        // -3.75).
        for (int i = 0; i < 5; i++) {
            commonSpaces[i] = new Space((5 - i) * dist, -dist);
            if (i > 0)
                commonSpaces[i + 4] = new Space(dist, -(1 + i) * dist);
            commonSpaces[i + 10] = new Space(-dist, -(5 - i) * dist);
            if (i > 0)
                commonSpaces[i + 14] = new Space(-(1 + i) * dist, -dist);
            commonSpaces[i + 20] = new Space(-(5 - i) * dist, dist);
            if (i > 0)
                commonSpaces[i + 24] = new Space(-dist, (1 + i) * dist);
            commonSpaces[i + 30] = new Space(dist, (5 - i) * dist);
            if (i > 0)
                commonSpaces[i + 34] = new Space((1 + i) * dist, dist);
        }
        commonSpaces[9] = new Space(0, -5 * dist);
        commonSpaces[19] = new Space(-5 * dist, 0);
        commonSpaces[29] = new Space(0, 5 * dist);
        commonSpaces[39] = new Space(5 * dist, 0);

        // Each color's end row lies on an axis, starting 4*dist from the center and stepping
        // inward by dist.
        for (int i = 0; i < allEnds.GetLength(1); i++) {
            allEnds[2, i] = new Space((4 - i) * dist, 0.00f);
            allEnds[3, i] = new Space(0.00f, -(4 - i) * dist);
            allEnds[0, i] = new Space(-(4 - i) * dist, 0.00f);
            allEnds[1, i] = new Space(0.00f, (4 - i) * dist);
        }


        for (int p = 0; p < 4; p++) {
            ways[p] = new List<Space>();
        }

        // Every path covers all 40 track spaces, rotated to begin at its color's start: color 2 at
        // index 0, 3 at 10, 0 at 20, 1 at 30. The end spaces follow, so ways[p][0] is the start
        // square.
        for (int w = 0; w < 40; w++) {
            ways[2].Add(commonSpaces[w]);
            ways[3].Add(commonSpaces[(w + 10) % commonSpaces.Length]);
            ways[0].Add(commonSpaces[(w + 20) % commonSpaces.Length]);
            ways[1].Add(commonSpaces[(w + 30) % commonSpaces.Length]);
        }
        for (int w = 0; w < 4; w++) {
            for (int e = 0; e < allEnds.GetLength(1); e++)
                ways[w].Add(allEnds[w, e]);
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
    /// <summary>
    /// Resets all marks, then marks each piece of the current player that can move by
    /// currRoll[checkingRoll], and returns whether any piece ended up marked.
    /// </summary>
    protected override bool CheckAvailableMoves() {
        UncheckAll();

        int currentRoll = currRoll[checkingRoll];
        for (int i = 0; i < 4; i++) {
            Space currSpace = allPieces[currentPlayer, i].GetSpace();
            // A piece on any of its color's four base slots may leave only on a 6, and only when
            // none of its own pieces stands on the start square.
            if (currSpace == allBases[currentPlayer, 0] || currSpace == allBases[currentPlayer, 1]
                || currSpace == allBases[currentPlayer, 2] || currSpace == allBases[currentPlayer, 3]) {
                if (currentRoll == toMoveOut && CanStart(currentPlayer)) {
                    allPieces[currentPlayer, i].SetCheck(true,
                        GetPiece(ways[currentPlayer][0], false) != null,
                        true, false, false);
                }
            } else {
                CanMakeMove(allPieces[currentPlayer, i]);
            }
        }

        // When any piece reports CanGoOut, every piece that does not is unmarked, so only those
        // stay selectable.
        if (allPieces[currentPlayer, 0].CanGoOut() || allPieces[currentPlayer, 1].CanGoOut() ||
            allPieces[currentPlayer, 2].CanGoOut() || allPieces[currentPlayer, 3].CanGoOut()) {
            for (int i = 0; i < 4; i++) {
                if (!allPieces[currentPlayer, i].CanGoOut())
                    allPieces[currentPlayer, i].SetCheck(false, false, false, false, false);
            }

            HUD.instance.ShowInfo(6, colors[currentPlayer]);
        } else {
            if (currentRoll == toMoveOut)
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
        int pos = 0;
        // The position is the index of the piece's Space in its path, compared by reference; a
        // Space not on the path leaves pos at 0.
        for (int i = 0; i < ways[currentPlayer].Count; i++) {
            if (ways[currentPlayer][i] == p.GetSpace()) {
                pos = i;
                break;
            }
        }

        // A move has three outcomes by target index: still on the track, inside the end row, or
        // past the path, which means no move. Assuming 40 track spaces and 4 ends, pos 37 with
        // roll 5 gives 42: not below 40 but below 44, so the end-row branch applies. A roll of 8
        // gives 45 and no move.
        if (pos + roll < ways[currentPlayer].Count - allEnds.GetLength(1)) {
            Piece landed = GetPiece(ways[currentPlayer][pos + roll], true);
            // On the track only a piece of the same color blocks; an opponent there is marked as a
            // capture.
            if (landed != null && landed.GetColor() == p.GetColor())
                return false;

            p.SetCheck(true,
                landed != null,
                false,
                false,
                (pos + roll >= ways[currentPlayer].Count - numDice * 6));
            return true;
        }

        if (pos + roll < ways[currentPlayer].Count) {
            Piece obj = GetPiece(ways[currentPlayer][pos + roll], true);
            // In the end row any occupant blocks. The fourth flag says whether the move starts on
            // the track and enters the row.
            if (obj != null)
                return false;

            p.SetCheck(true,
                false,
                false,
                (pos < ways[currentPlayer].Count - allEnds.GetLength(1)),
                false);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only own pieces on the start square block a start; an opponent there is captured by CheckHit
    /// when Move takes the piece out of base.
    /// </summary>
    private bool CanStart(int player) {
        for (int p = 0; p < 4; p++) {
            if (allPieces[currentPlayer, p].GetSpace() == ways[player][0])
                return false;
        }

        return true;
    }
    #endregion

    #region Moving Coroutines

    public override IEnumerator Move(Piece p) {
        UncheckAll();

        Space space = p.GetSpace();

        if (space == allBases[currentPlayer, 0] || space == allBases[currentPlayer, 1]
            || space == allBases[currentPlayer, 2] || space == allBases[currentPlayer, 3]) {
            CheckHit(ways[currentPlayer][0]);
            p.SetSpace(ways[currentPlayer][0], 1.00f, 1.5f);
            // Progress maps path position onto 0..0.25. With 40 track spaces, leaving base gives
            // 0.25/40 = 0.00625, landing on index 20 gives 0.125, and entering the end row gives
            // the full 0.25.
            p.SetProgress(0.25f / (ways[currentPlayer].Count - allEnds.GetLength(1)));

            PlaySound(exitNestClip);

            yield return new WaitForSeconds(0.5f);
        } else {

            int progress = 0;

            for (int i = 0; i < ways[currentPlayer].Count; i++) {
                if (ways[currentPlayer][i] == p.GetSpace()) {
                    progress = i;
                    break;
                }
            }

            for (int i = 1; i <= currRoll[checkingRoll]; i++) {
                // Only the final step is tested for the end row; earlier steps that pass through
                // it take the plain branch.
                if (i == currRoll[checkingRoll] && ways[currentPlayer].Count - allEnds.GetLength(1) <= progress + i) {
                    p.SetSpace(ways[currentPlayer][progress + i], 1.00f, 1.5f);
                    p.SetProgress(0.25f);

                    PlaySound(startMoveClip);

                    yield return new WaitForSeconds(0.5f);

                    PlaySound(pieceEndClip);

                    // A null from GetFreeEnd shows this player as the winner. Otherwise, arriving
                    // in the row from the track sets homerunBonus.
                    if (GetFreeEnd(currentPlayer) == null) {
                        ShowWinner(currentPlayer);
                        yield return new WaitForSeconds(1f);
                    } else if (progress < ways[currentPlayer].Count - allEnds.GetLength(1)) {
                        HUD.instance.ShowInfo(22, colors[currentPlayer]);
                        homerunBonus = true;
                    }

                    yield return new WaitForSeconds(0.5f);
                } else {

                    if (i == currRoll[checkingRoll]) {
                        // Only the landing space is checked for a capture, and before the piece
                        // moves there; pieces passed over are left alone.
                        CheckHit(ways[currentPlayer][progress + i]);
                    }
                    p.SetSpace(ways[currentPlayer][progress + i], 1.00f, 1.5f);

                    PlaySound(startMoveClip);

                    yield return new WaitForSeconds(0.5f);

                    if (i < currRoll[checkingRoll]) {
                        PlaySound(endMoveClip[Random.Range(0, endMoveClip.Length)]);
                    } else {
                        p.SetProgress(0.25f * (progress + i) / (ways[currentPlayer].Count - allEnds.GetLength(1)));
                    }
                }
            }
        }
        PlaySound(endMove2Clip);

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(AfterMove());
    }

    /// <summary>
    /// Sends any piece found on s back to a free base slot of its own color, resets its progress
    /// and sets hitBonus.
    /// </summary>
    public void CheckHit(Space s) {
        Piece p = GetPiece(s, true);
        if (p != null) {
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
        if (GetFreeBase(currentPlayer) == null)
            HUD.instance.ShowInfo(1, colors[currentPlayer]);

    }

    #endregion
}

public class Space {
    public Vector3 pos;
    public bool isSafe;

    public Vector3 pos2;
    public bool isBlockade;

    public Space(float x, float y, float x2 = 0.00f, float y2 = 0.00f) {
        // z grows with x+y by a factor of 0.001, so each position gets a slightly different depth.
        pos = new Vector3(x, y, 0.001f * (x + y));

        pos2 = new Vector3(x2, y2, 0.001f * (x2 + y2));
    }
}
