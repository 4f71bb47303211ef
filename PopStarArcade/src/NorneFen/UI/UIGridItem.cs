/*
 * Shows one cell of a UIGrid for one data row. Init stores the owning grid and the row, then runs
 * the InitItem and UpdateItem hooks that subclasses override to build and fill the view;
 * UpdateData reruns only the fill hook. The row and column are worked out from the row's index and
 * the grid's column count, so changing the index moves the item. MoveTo places the item at once or
 * slides it there in a coroutine, and isMoving reports whether a slide is still running.
 */
using UnityEngine;
using System.Collections;

namespace NorneFen.UI
{
    /// <summary>
    /// One item of a UIGrid, bound to a data row; its row and column follow the row's index.
    /// </summary>
    public class UIGridItem : MonoBehaviour
    {
        protected UIGrid mGrid;
        public UIGridItemData itemData;

        private bool mMoving;

        public int index
        {
            get { return itemData.index; }
        }

        public int row
        {
            // With 4 columns, index 9 gives row 2 and column 1 (9 / 4 and 9 % 4).
            get { return index / mGrid.columns; }
        }

        public int column
        {
            get { return index % mGrid.columns; }
        }

        public bool isMoving
        {
            get { return mMoving; }
        }

        internal void Init(UIGrid grid, UIGridItemData data)
        {
            // The grid and the data are set before the hooks run, because the hooks may read
            // index, row or column, which depend on both.
            mGrid = grid;
            itemData = data;
            InitItem();
            UpdateItem();
        }

        protected virtual void InitItem()
        {
        }

        protected virtual void UpdateItem()
        {
        }

        public void UpdateData()
        {
            UpdateItem();
        }

        /// <summary>
        /// Moves the item to a local position, at once or over 1/speed seconds.
        /// </summary>
        internal void MoveTo(Vector3 position, bool immediate, int speed)
        {
            // A new move cancels a running slide so that two coroutines don't move the same
            // transform; a stopped ProcessMove never reaches its last line, so the flag is cleared
            // here.
            StopAllCoroutines();
            mMoving = false;
            if (immediate || speed <= 0)
                transform.localPosition = position;
            else
                StartCoroutine(ProcessMove(position, speed));
        }

        IEnumerator ProcessMove(Vector3 position, int speed)
        {
            mMoving = true;
            Vector3 from = transform.localPosition;
            for (float t = 0f; t < 1f; )
            {
                yield return null;
                // With speed 4 the slide takes about a quarter of a second; Clamp01 makes the last
                // step land exactly on the target.
                t += speed * Time.deltaTime;
                transform.localPosition = Vector3.Lerp(from, position, Mathf.Clamp01(t));
            }
            mMoving = false;
        }
    }
}
