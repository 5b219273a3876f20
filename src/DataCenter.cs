/*
 * Process-wide store that lazily creates the player, pass, role and pet data objects and holds the
 * boss flag. Each setter replaces the stored value and reports the change through UpdateProperty
 * with a ClassType tag; the four data setters then save the object. It also keeps one random value
 * fixed for the life of the singleton.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class DataCenter : BindingDataBase
{
    private float commnonRandomValue;

    private DataCenter()
    {
        // The int overload of Random.Range excludes its maximum, so the value is a whole number
        // from 1 to 9 kept as a float.
        commnonRandomValue = UnityEngine.Random.Range(1, 10 );
    }

    private static DataCenter mInstance = null;
    private static object _lock = new object();
    /// <summary>
    /// Created once under a lock; the private constructor keeps other code from making a second
    /// instance.
    /// </summary>
    public static DataCenter Instance
    {
        get
        {
            lock (_lock)
            {
                if(mInstance == null)
                {
                    mInstance = new DataCenter();
                }
            }
            return mInstance;
        }
    }

    //save-------------------player
    private PlayerData _playerData = null;
    public PlayerData PlayerData
    {
        get
        {
            if(_playerData == null)
            {
                _playerData = new PlayerData();
            }
            return _playerData;
        }

        set
        {
            _playerData = value;
            UpdateProperty(ClassType.PlayeData, value);
            // Saving goes through the getter, so assigning null creates a fresh PlayerData and
            // saves that, although UpdateProperty received null.
            this.PlayerData.SaveConfigData();
        }
    }

    //save-------------------passData
    private PassDataHandle _passData = null;
    public PassDataHandle PassData
    {
        get
        {
            if(_passData == null)
            {
                _passData = new PassDataHandle();
            }
            return _passData;
        }

        set
        {
            _passData = value;
            UpdateProperty(ClassType.PassData, value);
            this.PassData.SaveConfigData();
        }
    }

    //save-------------------RoleData
    private RoleDataHandle _roleDataHandle = null;
    public RoleDataHandle RoleDataHandle
    {
        get
        {
            if(_roleDataHandle == null)
            {
                _roleDataHandle = new RoleDataHandle();
            }
            return _roleDataHandle;
        }

        set
        {
            _roleDataHandle = value;
            UpdateProperty(ClassType.RoleDataHandle, value);
            this.RoleDataHandle.SaveConfigData();
        }
    }

    //save-------------------PetData
    private PetDataHandle _petDataHandle = null;
    public PetDataHandle PetDataHandle
    {
        get
        {
            if(_petDataHandle == null)
            {
                _petDataHandle = new PetDataHandle();
            }
            return _petDataHandle;
        }
        set
        {
            _petDataHandle = value;
            UpdateProperty(ClassType.PetDataHandle, value);
            this.PetDataHandle.SaveConfigData();
        }
    }

    public float GetComonRandomInt()
    {
        return commnonRandomValue;
    }

    public bool IsBossComeUp { 
        get{
            return isBossComeUp;
        }
        // Unlike the data setters, this one only notifies and saves nothing.
        set{
            isBossComeUp = value;
            UpdateProperty(ClassType.BossComeUp, value);
        }
    }
    private bool isBossComeUp = false;
}
