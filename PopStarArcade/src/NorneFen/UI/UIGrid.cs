using UnityEngine;
using System.Collections.Generic;

namespace NorneFen.UI
{
    /// <summary>
    /// NorneFen's grid: InitList makes one item (a clone of itemPrefab) for each of the rows x columns data
    /// rows, laid out by index from the top left. The draggable camera scrolls it and is kept inside
    /// cameraBounds: released outside them, it springs back.
    /// </summary>
    public class UIGrid : MonoBehaviour
    {
        public GameObject itemPrefab;
        public float cellWidth = 100f;
        public float cellHeight = 100f;
        public int columns = 1;
        public int rows;
        public UIDragCamera draggableCamera;
        public Bounds cameraBounds;

        protected Transform mCameraTransform;
        protected List<UIGridItemData> mItemDatas = new List<UIGridItemData>();
        // Every data row gets its own item, so all items count as visible.
        protected List<UIGridItem> mVisibleItems = new List<UIGridItem>();

        private bool mCameraMoving;
        private Vector3 mCameraTarget;
        private float mCameraDelay;

        /// <summary>
        /// While set, presses on the draggable camera are ignored.
        /// </summary>
        public bool ignoreInput
        {
            get { return draggableCamera && draggableCamera.ignoreInput; }
            set { if (draggableCamera) draggableCamera.ignoreInput = value; }
        }

        protected virtual void Start()
        {
            if (draggableCamera)
                mCameraTransform = draggableCamera.transform;
        }

        protected virtual void Update()
        {
            if (!mCameraTransform)
                return;

            Vector3 position = mCameraTransform.localPosition;
            Vector3 target = position;
            if (mCameraMoving)
            {
                mCameraDelay -= Time.deltaTime;
                if (mCameraDelay > 0f)
                    return;
                target = mCameraTarget;
            }
            else if (!draggableCamera.isPressed)
            {
                target = ClampToBounds(position);
            }

            if (Vector3.Distance(position, target) < 1f)
            {
                mCameraMoving = false;
                mCameraTransform.localPosition = target;
            }
            else
            {
                mCameraTransform.localPosition = Vector3.Lerp(position, target, 0.3f);
            }
        }

        protected virtual void OnDestroy()
        {
        }

        public void InitList()
        {
            for (int i = 0; i < rows * columns; i++)
            {
                UIGridItemData data = new UIGridItemData();
                data.index = i;
                mItemDatas.Add(data);

                GameObject go = Instantiate(itemPrefab);
                go.transform.parent = transform;
                go.SetActive(true);
                data.gridItem = go.GetComponent<UIGridItem>();
                go.transform.localPosition = GetPosition(i);
                data.gridItem.Init(this, data);
                mVisibleItems.Add(data.gridItem);
            }
            UpdateBounds(true);
        }

        public void ClearList()
        {
            foreach (UIGridItem item in mVisibleItems)
            {
                Destroy(item.gameObject);
            }
            mVisibleItems.Clear();
            mItemDatas.Clear();
        }

        public UIGridItemData GetItemData(int index)
        {
            return (index >= 0 && index < mItemDatas.Count) ? mItemDatas[index] : null;
        }

        /// <summary>
        /// Swaps the places of two data rows; their items move to each other's position.
        /// </summary>
        public void ReplaceItems(UIGridItemData item1, UIGridItemData item2, bool immediate, int speed)
        {
            int index = item1.index;
            item1.index = item2.index;
            item2.index = index;
            mItemDatas[item1.index] = item1;
            mItemDatas[item2.index] = item2;

            item1.gridItem.MoveTo(GetPosition(item1.index), immediate, speed);
            item2.gridItem.MoveTo(GetPosition(item2.index), immediate, speed);
        }

        public void MoveToItem(int row, int column, bool immediate)
        {
            MoveToPosition(GetPosition(row * columns + column), immediate, 0f);
        }

        public void MoveToPosition(Vector3 position, bool immediate, float delay)
        {
            MoveToPosition(position, immediate, true, delay);
        }

        public void MoveToPosition(Vector3 position, bool immediate, bool clamp, float delay)
        {
            if (!mCameraTransform)
                return;

            Vector3 target = clamp ? ClampToBounds(position) : position;
            if (immediate && delay <= 0f)
            {
                mCameraMoving = false;
                mCameraTransform.localPosition = target;
            }
            else
            {
                mCameraMoving = true;
                mCameraTarget = target;
                mCameraDelay = delay;
            }
        }

        /// <summary>
        /// The camera may look at any item: the bounds span the first to the last cell. The camera is
        /// brought back inside them.
        /// </summary>
        public void UpdateBounds(bool immediate)
        {
            cameraBounds = new Bounds(Vector3.zero, Vector3.zero);
            cameraBounds.Encapsulate(new Vector3(Mathf.Max(0, columns - 1) * cellWidth, -Mathf.Max(0, rows - 1) * cellHeight, 0f));
            if (mCameraTransform)
                MoveToPosition(mCameraTransform.localPosition, immediate, 0f);
        }

        Vector3 GetPosition(int index)
        {
            return new Vector3(index % columns * cellWidth, -(index / columns) * cellHeight, 0f);
        }

        Vector3 ClampToBounds(Vector3 position)
        {
            Vector3 min = cameraBounds.min;
            Vector3 max = cameraBounds.max;
            return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), position.z);
        }
    }
}
