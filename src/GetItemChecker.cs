/*
 * Reacts to trigger contacts: an Item-tagged collider carrying ItemBase is collected through
 * GetItem, and touching RoadDeadLine tells the running role it left the road.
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
    }
}
