/*
 * Shows one pet food entry. OnCreate binds child elements. SetUI reads the cost and experience
 * from the PetFoodData config for foodID and sets the icons and effect text. RefreshUI then shows
 * either the owned stock or the price. foodID must be set before SetUI, RefreshUI or a click.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class PetFood : UIElement
{
    public delegate void FoodDelegate(int id);
    public FoodDelegate onClickFood;

    public UIButton FoodBtn;
    private UIImage CostType;
    private UIText CostValue;
    private UIText Effect;

    private int costID;
    private int costValue;

    public int foodID { get; set; }

    protected override void OnCreate()
    {
        FoodBtn = GetElement<UIButton>("FoodBtn");
        FoodBtn.OnBindEventClick(BindFoodOnclick);
        CostType = GetElement<UIImage>("CostType");
        CostValue = GetElement<UIText>("CostValue");
        Effect = GetElement<UIText>("Effect");
    }
    public void BindFoodOnclick(GameObject go)
    {
        if (onClickFood != null)
        {
            // The subscriber receives the food id, not the clicked GameObject.
            onClickFood(foodID);
        }
    }

    public void SetUI()
    {
        // costID and costValue are cached here and later read by RefreshUI.
        costID = ConfigDataT<PetFoodData>.dataMap[foodID].costID;
        costValue = ConfigDataT<PetFoodData>.dataMap[foodID].costValue;
        StringBuilder str = new StringBuilder();
        str.AppendFormat("Image/PetPanel/{0}", foodID);
        FoodBtn.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(str.ToString()));
        FoodBtn.image.SetNativeSize();
        // Setting Length to 0 clears the builder so it can be reused for the next text.
        str.Length = 0;
        // Foods priced in RealMoney show a level gain. Other foods show expAdd, so expAdd 50 gives
        // "经验+50".
        if (costID == (int)EnumDataDef.PropDataName.RealMoney)
        {
            str.AppendFormat("等级+1");
        }
        else
        {
            str.AppendFormat("经验+{0}", ConfigDataT<PetFoodData>.dataMap[foodID].expAdd);
        }
        Effect.SetText(str.ToString());

        str.Length = 0;
        str.AppendFormat("Image/CommonIcon/{0}", costID);
        CostType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(str.ToString()));
        RefreshUI();
    }

    public void RefreshUI()
    {
        StringBuilder str = new StringBuilder();
        int num = DataCenter.Instance.PetDataHandle.PetFoodDic[foodID];
        // The cost icon appears only when none are owned and the cost is not RealMoney. For
        // example, num 0 with another currency shows the icon and costValue, while num 3 shows
        // "库存：  3".
        CostType.gameObject.SetActive(num < 1 && costID != (int)EnumDataDef.PropDataName.RealMoney);
        // RealMoney foods always show the stock line, even when num is 0.
        if (num > 0 || ConfigDataT<PetFoodData>.dataMap[foodID].costID == (int)EnumDataDef.PropDataName.RealMoney)
        {
            str.AppendFormat("库存：  {0}", num);
            CostValue.SetText(str.ToString());
        }
        else
        {
            str.AppendFormat("      {0}", ConfigDataT<PetFoodData>.dataMap[foodID].costValue);
            CostValue.SetText(str.ToString());
        }
    }
}
