/*
 * Argument handed to timer and animation callbacks. No caller reads anything from it.
 */
public class ParamTable
{
}
