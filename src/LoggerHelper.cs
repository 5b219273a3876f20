/*
 * Declares an empty LoggerHelper class with no members.
 */
using UnityEngine;

public class LoggerHelper
{

}
