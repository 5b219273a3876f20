/*
 * Base for scene entities: it stores an Id through Init(int), exposes the world position as Pos,
 * and offers empty virtual Init(int, Transform), Execute and Exit hooks for subclasses.
 */
using UnityEngine;

public class Entity:MonoBehaviour
{
    public int Id;

    public Vector3 Pos
    {
        get
        {
            return transform.position;
        }
    }

    public virtual void Init(int id)
    {
        Id = id;
    }

    public virtual void Init(int id, Transform parent)
    {
    }

    public virtual void Execute()
    { }

    public virtual void Exit()
    { }
}
