/*
 * Base for collectable items placed in road sections. It records its owning Section along with a
 * section id and index, and exposes virtual GetItem, Init and UseAbsorbAnim for subclasses.
 * Recycle returns the item to the SpawnManager pool. It can also spawn floating score and damage
 * numbers at a given transform.
 */
using UnityEngine;

public class ItemBase : MonoBehaviour
{
    public int id;

    [HideInInspector]
    public int FlyID = 0;
    [HideInInspector]
    public bool isUseAbsorbing = false;
    public int mItemIndex;
    protected Section mParentSection;
    protected string mSectionID = string.Empty;
    public Section pParentSection
    {
        get
        {
            return mParentSection;
        }
    }

    public void SetParentSection(Section section)
    {
        mParentSection = section;
    }

    public void SetDetailInfo(string sectionID, int itemIndex)
    {
        mSectionID = sectionID;
        mItemIndex = itemIndex;
    }

    public virtual void GetItem()
    {
    }

    public virtual void Init()
    {
    }

    public virtual void UseAbsorbAnim(Transform target, float delay = 0f, float SpeedTime = 4)
    {
    }

    /// <summary>
    /// OnRecycle runs first, so subclasses clean up before the item leaves its section. Passing
    /// clearParent false leaves the section's list untouched, and the scale is reset so a reused
    /// item starts at unit size.
    /// </summary>
    public void Recycle(bool clearParent)
    {
        OnRecycle();

        if (clearParent && null != mParentSection)
        {
            mParentSection.RemoveItem(this);
        }

        transform.localScale = Vector3.one;
        SpawnManager.Instance.DespawnItem(transform);
    }

    protected virtual void OnRecycle()
    {
    }

    public void ObUpdateScore(Transform tf,int score=0)
    {
        SpawnManager.Instance.SpawnPopUpNum("UpScore",tf, score);
    }

    /// <summary>
    /// The number is negated for display, so a hit of 5 shows as -5.
    /// </summary>
    public void PopUpHurtNum(Transform tf, int num)
    {
        SpawnManager.Instance.SpawnPopUpNum("bloodNum", tf, -num);
    }
}
