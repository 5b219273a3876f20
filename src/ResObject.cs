/*
 * A resource handed out by ObjectLoader. Destroy lets go of it once its holder is done.
 */
public abstract class ResObject
{
    public abstract void Destroy();
}
