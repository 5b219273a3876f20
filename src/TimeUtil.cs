/*
 * Declares an empty TimeUtil class with no members.
 */
using UnityEngine.Assertions;
using UnityEngine;

public class TimeUtil
{
}
