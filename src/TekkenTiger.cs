/*
 * Role whose Init, after the base setup, enables the main camera's Animator and fires its
 * ShowSpaceTrigger.
 */
using UnityEngine;

public class TekkenTiger : Role
{

    public TekkenTiger() 
    { 

    }

    public override void Init(int roleId)
    {
        
        base.Init(roleId);
       
        Camera.main.gameObject.GetComponent<Animator>().enabled = true;

        Camera.main.GetComponent<Animator>().SetTrigger("ShowSpaceTrigger");
        
    }
   
}
