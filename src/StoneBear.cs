/*
 * Role subclass with only an empty constructor; Role supplies all behavior.
 */
using UnityEngine;

public class StoneBear : Role
{

    public StoneBear() 
    { 
    }

   
}
