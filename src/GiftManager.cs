/*
 * Singleton whose one method with an effect opens a role's package panel: the role id is looked up
 * in the role config table to get a gift id, and that id goes to the current game state, which
 * creates a RolePackagePanel that is then shown. It holds a gift state and a completion callback,
 * which none of its methods change; IsOpenGiftUIAfterReborn always returns false and GetGiftType
 * always returns 63.
 */
using UnityEngine;

public class GiftManager : MonoSingleton<GiftManager> {
	public EnumDataDef.GiftState giftState;
	public System.Action GiftOpenOverCallBack;
	
	public void PreloadPage ()
	{
	}
	
	public void PreloadPage_Select ()
	{
	}
	
	public void ChangeGiftState (EnumDataDef.GiftState state)
	{
	}
	
	public void OpenGiftBeforeSecondPassStart ()
	{
	}
	
	public void PetUIFirstOpenGift ()
	{
	}
	
	public void FirstPassPropGift ()
	{
	}
	
	public void FirstPassPropSecondGift ()
	{
	}
	
	public void GetDailyOrCharaUIFirstOpenGift (EnumDataDef.GiftState state)
	{
	}
	
	public void SecondPassPropGift ()
	{
	}
	
	public void SecondPassPropSecondGift ()
	{
	}
	
	public void ThirdPassPropGift ()
	{
	}

	public void ThirdPassSecondPropGift ()
	{
	}
	
	public void DiamondAndGiftUnEnough ()
	{
	}
	
	public void FourthPassPropGift ()
	{
	}

	public void FourthPassPropSecondGift ()
	{
	}


	public bool IsOpenGiftUIAfterReborn ()
	{
		return false;
	}

	public int GetGiftType ()
	{
		return 63;
	}
	
	public void OpenSignleCharaGiftUI (int roleId)
	{
		// The role id must be a key in the role config table's dataMap; the panel is given this
		// role's giftID, not the role id.
		int giftId=ConfigDataT<RoleData>.dataMap[roleId].giftID;
		GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(giftId,null).Show();
	}

	public void OpenSignlePetGiftUI (int petId)
	{

	}

	public void ExcuteGiftOverCallBack ()
	{
	}

	public void GetBeautifulGift ()
	{
	}

	public void GetThirdPassFirstWinGift ()
	{
	}

	public void GetMaxLevelUpGift ()
	{
	}
	
	public void RemovePetGift ()
	{
	}

	public void RemoveRoleGift (int id)
	{

	}
}
