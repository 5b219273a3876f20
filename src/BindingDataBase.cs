/*
 * Base of the data holders whose changes pages watch: UpdateProperty tells the BindingWatcher
 * listeners of that class of data. ClassType names are also MessageCenter event keys.
 */
public abstract class BindingDataBase
{
    public enum ClassType
    {
        PlayeData,
        PassData,
        RoleDataHandle,
        PetDataHandle,
        BossComeUp,
        GuideCheck,
        EndlessTaskUpdate,
    }

    protected void UpdateProperty(ClassType type, object value)
    {
        BindingWatcher.Instance.Notify(type, value);
    }
}
