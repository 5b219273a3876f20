/*
 * Role subclass with only an empty constructor; Role supplies all behavior.
 */
using UnityEngine;

public class SuperMan : Role
{

    public SuperMan() 
    { 
       
    }

   
}
