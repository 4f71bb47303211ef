/*
 * Animates the player's own row towards a new rank by swapping it with a neighbour one position at
 * a time. ChangeRank records the target and starts ProcessChangeRank only if no run is active. A
 * target that changes during a run is handled by a follow-up run with no delay. While a run is
 * active, input is ignored and Update keeps the camera on selfItem. OnRankUp fires on each upward
 * step and OnPostChangeRank once the target is reached.
 */
using UnityEngine;
using System.Collections;
using NorneFen.SNS;
using NorneFen.UI;

namespace PopStarArcade
{
    public class RankBase : UISNSFriendList
    {
        private int mTargetRank;
        private bool mIsChanging;

        /// <summary>
        /// Maps progress through the swaps to the wait after each swap when not stepping item by
        /// item.
        /// </summary>
        public AnimationCurve moveDelayCurve = new AnimationCurve();
        public float rankingDelay = 1f;

        protected virtual void OnRankUp()
        {
        }

        protected virtual void OnPostChangeRank()
        {
        }

        protected override void Update()
        {
            base.Update();
            if (mIsChanging && selfItem)
                MoveToPosition(selfItem.transform.localPosition, true, 0f);
        }

        protected void ChangeRank(int targetRank)
        {
            ChangeRank(targetRank, false);
        }

        protected void ChangeRank(int targetRank, bool stepByStep)
        {
            // During a run only the target changes; the running coroutine compares mTargetRank
            // with its own target at the end.
            mTargetRank = targetRank;
            if (!mIsChanging)
                StartCoroutine(ProcessChangeRank(rankingDelay, stepByStep));
        }

        /// <summary>
        /// 자신의 항목을 한 칸씩 옮겨 목표 랭크까지 이동시킨다.
        /// </summary>
        protected IEnumerator ProcessChangeRank(float delay, bool stepByStep)
        {
            mIsChanging = true;
            ignoreInput = true;

            // Ranks are one-based and item indexes are zero-based, so index 4 is rank 5.
            int prevRank = selfItem.index + 1;
            int newRank = mTargetRank;
            MoveToItem(selfItem.row, selfItem.column, true);
            float rankDiff = Mathf.Abs(prevRank - newRank);

            yield return new WaitForSeconds(delay);

            // A larger rank number means moving down; going from 3 to 6 swaps index 2 with 3, then
            // 3 with 4, then 4 with 5.
            if (prevRank < newRank)
            {
                for (int i = prevRank - 1; i < newRank - 1; i++)
                {
                    UIGridItemData item1 = GetItemData(i);
                    UIGridItemData item2 = GetItemData(i + 1);
                    // The walk stops early when a neighbour has no data or no live grid item.
                    if (item1 == null || item2 == null || !item1.gridItem || !item2.gridItem)
                        break;

                    ReplaceItems(item1, item2, false, 10);
                    item1.gridItem.UpdateData();
                    item2.gridItem.UpdateData();

                    if (stepByStep)
                    {
                        while (item1.gridItem.isMoving)
                            yield return null;
                    }
                    else
                    {
                        // Progress rises from 1/rankDiff to 1; for 3 to 6 (rankDiff 3) the waits
                        // use curve values at 1/3, 2/3 and 1.
                        yield return new WaitForSeconds(moveDelayCurve.Evaluate(1f - (newRank - 2 - i) / rankDiff));
                    }
                }
            }
            else
            {
                // Moving up walks downwards through the indexes; going from 6 to 3 swaps index 5
                // with 4, then 4 with 3, then 3 with 2.
                for (int i = prevRank - 1; i > newRank - 1; i--)
                {
                    UIGridItemData item1 = GetItemData(i);
                    UIGridItemData item2 = GetItemData(i - 1);
                    if (item1 == null || item2 == null || !item1.gridItem || !item2.gridItem)
                        break;

                    OnRankUp();
                    ReplaceItems(item1, item2, false, 10);
                    item1.gridItem.UpdateData();
                    item2.gridItem.UpdateData();

                    if (stepByStep)
                    {
                        while (item1.gridItem.isMoving)
                            yield return null;
                    }
                    else
                    {
                        // Same progression as the downward case: for 6 to 3 the values of i -
                        // newRank are 2, 1 and 0, giving 1/3, 2/3 and 1.
                        yield return new WaitForSeconds(moveDelayCurve.Evaluate(1f - (i - newRank) / rankDiff));
                    }
                }
            }

            if (!stepByStep)
            {
                // Timed waits do not wait for the last move to finish, so this loop waits until
                // selfItem stops.
                while (selfItem && selfItem.isMoving)
                    yield return null;
            }

            ignoreInput = false;
            mIsChanging = false;

            // A target changed during the run starts another run at once from the row's current
            // index; otherwise the subclass hook fires.
            if (mTargetRank != newRank)
                StartCoroutine(ProcessChangeRank(0f, stepByStep));
            else
                OnPostChangeRank();
        }
    }
}
