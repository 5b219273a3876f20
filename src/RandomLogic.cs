/*
 * Draws distinct random integers from a range, and checks a drawn list for a value or for being
 * empty.
 */
using System;
using System.Collections.Generic;

public class RandomLogic
{


    /// <summary>
    /// This is a partial Fisher–Yates shuffle. Each pick is swapped to the end of the live window,
    /// which then shrinks, so no value repeats. The start is inclusive and the end is exclusive,
    /// and count must not exceed end minus start. Example: start 3, end 6 and count 2 give two
    /// different values from 3, 4 and 5.
    /// </summary>
    public List<int> RandomArray(int start, int end, int count)
    {
        int t;  //交换中件
        int index;

        int n = end - start;

        int[] array = new int[n];

        List<int> list = new List<int>();//准备容器

        System.Random ran = new System.Random();
        for (int i = 0; i < n; ++i)
        {
            array[i] = i + start;
        }

        for (int i = 0; i < count; ++i)
        {
            index = ran.Next(0, n);
            list.Add(array[index]);

            t = array[index];
            array[index] = array[n - 1];
            array[n - 1] = t;
            n--;
        }
        return list;
    }

    public bool RandomArrayContain(List<int> _randomArray, int num)
    {
        if (_randomArray == null || _randomArray.Count == 0)
        {
            return false;
        }
        foreach (int i in _randomArray)
        {
            if (i == num)
            {
                return true;
            }
        }
        return false;
    }

    public bool RandomArrayEffect(List<int> _randomArray)
    {
        if (_randomArray == null || _randomArray.Count == 0)
        {
            Logger.Warning("TaskLogic RandomArray Data Null");
            return false;
        }
        return true;
    }

}
