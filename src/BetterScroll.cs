/*
 * A ScrollRect that shows only the items of its content that lie inside its own rect:
 * ChacheChildren takes the content's children as the items, SetItemCulling activates those
 * inside the view (at the content's present offset) and deactivates the others.
 */
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class BetterScroll : ScrollRect
    {
        private List<Transform> mItems = new List<Transform>();

        public void ChacheChildren()
        {
            mItems.Clear();
            foreach (Transform child in content)
            {
                mItems.Add(child);
            }
        }

        public void SetItemCulling()
        {
            Rect view = GetComponent<RectTransform>().rect;
            Vector3 offset = content.localPosition;
            for (int i = 0; i < mItems.Count; ++i)
            {
                if (mItems[i] == null)
                    continue;

                Vector3 p = mItems[i].localPosition + offset;
                bool inside = p.x >= view.xMin && p.x <= view.xMax && p.y >= view.yMin && p.y <= view.yMax;
                if (mItems[i].gameObject.activeSelf != inside)
                {
                    mItems[i].gameObject.SetActive(inside);
                }
            }
        }
    }
}
