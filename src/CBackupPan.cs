/*
 * Keeps an undo stack of board snapshots, where a snapshot is each cell's numTableIdx copied into
 * a [row, column] array, and a separate scratch board for testing whether any move is left. To
 * record a state, call CopyRestorePan and then CommitRestorePan, or call CommitCurPan directly.
 * Either commit drops the oldest snapshot once MaxRestoreCnt is reached. RestorePan pops the
 * newest snapshot back onto the live cells. For the end-of-game test, call CopyBackupPan first;
 * CheckEndGame then runs the private Move methods on backupPan alone, so the live board is never
 * changed by the test.
 */
using System.Collections.Generic;
using UnityEngine;

public class CBackupPan
{
    /// <summary>
    /// Snapshots are kept oldest first, so the last element is the one RestorePan applies next. The
    /// constructor argument only sets the starting capacity and does not limit the count.
    /// </summary>
    private List<int[,]> listRestorePan = new List<int[,]>(GlobalValue.MaxRestoreCnt);
    /// <summary>
    /// A staging copy that is reused on every call. CommitRestorePan copies out of it instead of
    /// adding this array, because each list entry must be its own array.
    /// </summary>
    private int[,] tempPan = new int[GlobalValue.MaxVerticalLine, GlobalValue.MaxHorizontalLine];

    public CBackupPan()
    {
    }

    /// <summary>
    /// Returns the live list rather than a copy, so anything the caller does to it changes the undo
    /// stack.
    /// </summary>
    public System.Collections.Generic.List<int[,]> GetRestorePan() { return listRestorePan; }

    public void SetRestorePan(CRestorePan[] restore)
    {
        // The stack is emptied before the null check, so a null argument leaves an empty stack
        // rather than the old one.
        listRestorePan.Clear();
        if (restore == null)
            return;

        for (int i = 0; i < restore.Length; ++i)
        {
            // Each entry gets a fresh array filled element by element, so later changes to
            // restore[i].restorePan do not reach the stack. Every entry is added, without the
            // oldest-first trim that the commit methods apply.
            int[,] pan = new int[GlobalValue.MaxVerticalLine, GlobalValue.MaxHorizontalLine];
            for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
            {
                for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
                {
                    pan[y, x] = restore[i].restorePan[y, x];
                }
            }
            listRestorePan.Add(pan);
        }
    }

    public void CopyRestorePan(CPanArray[] pans)
    {
        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
            {
                // pans is indexed row first, as pans[y][x]. It needs at least MaxVerticalLine rows
                // with MaxHorizontalLine cells each.
                tempPan[y, x] = pans[y][x].numTableIdx;
            }
        }
    }

    public void CommitRestorePan()
    {
        // Removing index 0 keeps the count at or below the cap. For example, with a cap of 3 and 3
        // entries, the oldest goes and the count returns to 3 after the Add.
        if (listRestorePan.Count >= GlobalValue.MaxRestoreCnt)
        {
            listRestorePan.RemoveAt(0);
        }

        int[,] pan = new int[GlobalValue.MaxVerticalLine, GlobalValue.MaxHorizontalLine];
        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
            {
                pan[y, x] = tempPan[y, x];
            }
        }
        listRestorePan.Add(pan);
    }

    /// <summary>
    /// Pushes the current board straight from pans without the tempPan staging step, with the same
    /// trim of the oldest entry.
    /// </summary>
    public void CommitCurPan(CPanArray[] pans)
    {
        if (listRestorePan.Count >= GlobalValue.MaxRestoreCnt)
        {
            listRestorePan.RemoveAt(0);
        }

        int[,] pan = new int[GlobalValue.MaxVerticalLine, GlobalValue.MaxHorizontalLine];
        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
            {
                pan[y, x] = pans[y][x].numTableIdx;
            }
        }

        listRestorePan.Add(pan);
    }

    public bool IsRestore
    {
        get
        {
            if (listRestorePan.Count == 0)
                return false;
            else
                return true;
        }
    }

    public bool RestorePan(CPanArray[] pans)
    {
        // On an empty stack this logs a warning, leaves pans unchanged and returns false.
        if(!IsRestore)
        {
            Debug.LogWarning("RestorePan listRestorePan.Count == 0");
            return false;
        }

        int idx = listRestorePan.Count - 1;
        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
            {
                // Writes the newest snapshot over the live cells and then removes it, so repeated
                // calls step further back through the history.
                pans[y][x].numTableIdx = listRestorePan[idx][y, x];
            }
        }
        listRestorePan.RemoveAt(idx);

        return true;
    }

    public void ClearRestorePan()
    {
        listRestorePan.Clear();
    }

    /// <summary>
    /// The scratch board for CheckEndGame. Each Move method changes it in place and reports whether
    /// anything shifted.
    /// </summary>
    private int[,] backupPan = new int[GlobalValue.MaxVerticalLine, GlobalValue.MaxHorizontalLine];

    public void CopyBackupPan(CPanArray[] pans)
    {
        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
            {
                backupPan[y, x] = pans[y][x].numTableIdx;
            }
        }
    }

    /// <summary>
    /// Returns true when none of the listed directions shifts or merges a tile. dir names the
    /// direction just tried, and that one is skipped. Call CopyBackupPan first. Checks run in
    /// sequence on the same scratch board, so a check only sees the board as earlier checks left
    /// it. An unlisted direction returns false.
    /// </summary>
    public bool CheckEndGame(EDirection dir)
    {
        switch (dir)
        {
            case EDirection.EDIR_LEFT:
                    if (MoveRight()) return false;
                if (MoveUp()) return false;
                if (MoveDown()) return false;
                return true;
            case EDirection.EDIR_RIGHT:
                    if (MoveLeft()) return false;
                if (MoveUp()) return false;
                if (MoveDown()) return false;
                return true;
            case EDirection.EDIR_DOWN:
                    if (MoveLeft()) return false;
                if (MoveRight()) return false;
                if (MoveUp()) return false;
                return true;
            case EDirection.EDIR_UP:
                    if (MoveLeft()) return false;
                if (MoveRight()) return false;
                if (MoveDown()) return false;
                return true;
            // With no direction tried, all four directions are tested.
            case EDirection.EDIR_NONE:
                    if (MoveRight()) return false;
                if (MoveLeft()) return false;
                if (MoveUp()) return false;
                if (MoveDown()) return false;
                return true;

        }
        return false;
    }

    /// <summary>
    /// First pass: for each tile, merge it with the next tile of equal value across any gaps by
    /// raising its index by one and clearing the partner. Tiles already at clearNumIndex never
    /// merge. Second pass: slide tiles into empty cells. A merge or a slide sets bMove.
    /// </summary>
    private bool MoveLeft()
    {
        bool bMove = false;
        int value;

        for (int y = 0; y < GlobalValue.MaxVerticalLine; y++)
        {
            // The last column is not a merge source because nothing lies to its right.
            for (int x = 0; x < GlobalValue.MaxHorizontalLine - 1; x++)
            {
                if (backupPan[y, x] == GlobalValue.INVALID_VALUE)
                    continue;

                value = backupPan[y, x];

                for (int sub = x + 1; sub < GlobalValue.MaxHorizontalLine; sub++)
                {
                    // A cell merges only with the first non-empty cell to its right; empty cells
                    // are passed over and a different value ends the search. For example, the row
                    // [1, -, 1, 2] becomes [2, -, -, 2] here, and the slide pass then makes it [2,
                    // 2, -, -]. Those two 2s do not merge in the same call because x only moves
                    // forward.
                    if (value == backupPan[y, sub])
                    {
                        // A tile at clearNumIndex never merges. The break also stops the search,
                        // so the tile behind it is not tried either.
                        if (value == GlobalValue.clearNumIndex)
                            break;

                        backupPan[y, x]++;
                        backupPan[y, sub] = GlobalValue.INVALID_VALUE;
                        bMove = true;
                        break;
                    }
                    else if (backupPan[y, sub] == GlobalValue.INVALID_VALUE)
                    { }
                    else
                        break;
                }
            }

            // In the slide pass, each empty cell pulls in the nearest non-empty cell to its right,
            // which packs the row toward column 0.
            for (int x = 0; x < GlobalValue.MaxHorizontalLine - 1; x++)
            {
                if (backupPan[y, x] != GlobalValue.INVALID_VALUE)
                {
                    continue;
                }

                for (int sub = x + 1; sub < GlobalValue.MaxHorizontalLine; sub++)
                {
                    if (backupPan[y, sub] != GlobalValue.INVALID_VALUE)
                    {
                        backupPan[y, x] = backupPan[y, sub];
                        backupPan[y, sub] = GlobalValue.INVALID_VALUE;
                        bMove = true;
                        break;
                    }
                }
            }
        }

        return bMove;
    }

    private bool MoveRight()
    {
        bool bMove = false;
        int value;

        for (int y = 0; y < GlobalValue.MaxVerticalLine; y++)
        {
            // The scan runs from the right edge so that tiles gather at the highest column,
            // mirroring MoveLeft. Column 0 is not a source because nothing lies to its left.
            for (int x = GlobalValue.MaxHorizontalLine - 1; x >= 1; x--)
            {
                if (backupPan[y, x] == GlobalValue.INVALID_VALUE)
                    continue;

                value = backupPan[y, x];

                for (int sub = x - 1; sub >= 0; sub--)
                {
                    if (value == backupPan[y, sub])
                    {
                        if (value == GlobalValue.clearNumIndex)
                            break;

                        backupPan[y, x]++;
                        backupPan[y, sub] = GlobalValue.INVALID_VALUE;
                        bMove = true;
                        break;
                    }
                    else if (backupPan[y, sub] == GlobalValue.INVALID_VALUE)
                    { }
                    else
                        break;
                }
            }

            // Each empty cell pulls in the nearest non-empty cell to its left.
            for (int x = GlobalValue.MaxHorizontalLine - 1; x >= 1; x--)
            {
                if (backupPan[y, x] != GlobalValue.INVALID_VALUE)
                {
                    continue;
                }

                for (int sub = x - 1; sub >= 0; sub--)
                {
                    if (backupPan[y, sub] != GlobalValue.INVALID_VALUE)
                    {
                        backupPan[y, x] = backupPan[y, sub];
                        backupPan[y, sub] = GlobalValue.INVALID_VALUE;
                        bMove = true;
                        break;
                    }
                }
            }
        }

        return bMove;
    }

    private bool MoveUp()
    {
        bool bMove = false;
        int value;

        // Works one column at a time and packs tiles toward row 0, merging each tile with the next
        // equal tile below it across gaps.
        for (int x = 0; x < GlobalValue.MaxHorizontalLine; x++)
        {
            for (int y = 0; y < GlobalValue.MaxVerticalLine - 1; y++)
            {
                if (backupPan[y, x] == GlobalValue.INVALID_VALUE)
                    continue;

                value = backupPan[y, x];

                for (int sub = y + 1; sub < GlobalValue.MaxVerticalLine; sub++)
                {
                    if (value == backupPan[sub, x])
                    {
                        if (value == GlobalValue.clearNumIndex)
                            break;

                        backupPan[y, x]++;
                        backupPan[sub, x] = GlobalValue.INVALID_VALUE;
                        bMove = true;
                        break;
                    }
                    else if (backupPan[sub, x] == GlobalValue.INVALID_VALUE)
                    { }
                    else
                        break;
                }
            }

            for (int y = 0; y < GlobalValue.MaxVerticalLine - 1; y++)
            {
                if (backupPan[y, x] != GlobalValue.INVALID_VALUE)
                {
                    continue;
                }

                for (int sub = y + 1; sub < GlobalValue.MaxVerticalLine; sub++)
                {
                    if (backupPan[sub, x] != GlobalValue.INVALID_VALUE)
                    {
                        backupPan[y, x] = backupPan[sub, x];
                        backupPan[sub, x] = GlobalValue.INVALID_VALUE;
                        bMove = true;
                        break;
                    }

                }
            }
        }

        return bMove;
    }

    private bool MoveDown()
    {
        bool bMove = false;
        int value;

        // Works one column at a time and packs tiles toward the last row, merging each tile with
        // the next equal tile above it across gaps.
        for (int x = 0; x < GlobalValue.MaxHorizontalLine; x++)
        {
            for (int y = GlobalValue.MaxVerticalLine - 1; y >= 1; y--)
            {
                if (backupPan[y, x] == GlobalValue.INVALID_VALUE)
                    continue;

                value = backupPan[y, x];

                for (int sub = y - 1; sub >= 0; sub--)
                {
                    if (value == backupPan[sub, x])
                    {
                        if (value == GlobalValue.clearNumIndex)
                            break;

                        backupPan[y, x]++;
                        backupPan[sub, x] = GlobalValue.INVALID_VALUE;
                        bMove = true;
                        break;
                    }
                    else if (backupPan[sub, x] == GlobalValue.INVALID_VALUE)
                    { }
                    else
                        break;
                }
            }

            for (int y = GlobalValue.MaxHorizontalLine - 1; y >= 1; y--)
            {
                if (backupPan[y, x] != GlobalValue.INVALID_VALUE)
                {
                    continue;
                }

                for (int sub = y - 1; sub >= 0; sub--)
                {
                    if (backupPan[sub, x] != GlobalValue.INVALID_VALUE)
                    {
                        backupPan[y, x] = backupPan[sub, x];
                        backupPan[sub, x] = GlobalValue.INVALID_VALUE;
                        bMove = true;
                        break;
                    }
                }
            }
        }

        return bMove;
    }
}
