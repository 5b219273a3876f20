/*
 * Component holding a UI type enum value, serialized for the Inspector.
 */
using UnityEngine;

public class UIInterface : MonoBehaviour
{

    [SerializeField]
    public EnumDataDef.EUI_TYPE mUIType;

}
