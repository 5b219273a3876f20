/*
 * Reacts to trigger contacts: an Item-tagged collider carrying ItemBase is collected through
 * GetItem, and touching RoadDeadLine tells the running role it left the road. The finish wins
 * the level, the battle gate leads into the boss battle, and in an endless run the sections'
 * enter and leave colliders bring the next section and put away the one behind; in a boss
 * battle they lay more of its course while the boss lives.
 */
using UnityEngine;

public class GetItemChecker : MonoBehaviour
{

	private ItemBase item;

	void OnTriggerEnter( Collider col )
    {
		if ( col.CompareTag( "Item" ) )
        {
			item = col.transform.GetComponent<ItemBase>();
			if ( item != null )
            {
                item.GetItem();
            }
		}

        if (col.CompareTag("RoadDeadLine"))
        {
            SingletonNoMono<RoleService>.Instance.GetRunningRole().OutOfRoad();
        }

        if (col.CompareTag("Finish"))
        {
            SingletonNoMono<RoleService>.Instance.GetRunningRole().Win();
        }
        else if (col.CompareTag("BattleGate"))
        {
            CreateBattleSpaceManager.Instance.EnterBattleSpace();
        }
        else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
        {
            if (CreateEndlessSectionManager.Instance.IsSectionEnterCollider(col.transform))
            {
                CreateEndlessSectionManager.Instance.CreateNextSection();
            }
            else if (CreateEndlessSectionManager.Instance.IsSectionLeaveCollider(col.transform))
            {
                CreateEndlessSectionManager.Instance.RecyclePreSection();
            }
        }
        else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
        {
            CreateBattleSpaceManager.Instance.CheckCourse(col.transform);
        }
    }
}
