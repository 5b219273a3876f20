/*
 * Knows the role of the current run: the run builders spawn it (CreateRole) before its Init, so
 * that the role states and buffs built inside Init already find it here.
 */
using UnityEngine;

public class RoleService : SingletonNoMono<RoleService>
{
    private const string ROLE_PATH = "Prefabs/Role/{0}";
    private const string CAMERA_PATH = "Prefabs/GameScene/MainCamera";
    private static readonly Vector3 START_POS = new Vector3(7f, 3f, 0f);

    private Role mRunningRole;

    public Role GetRunningRole()
    {
        return mRunningRole;
    }

    /// <summary>
    /// Puts the run's camera in the scene and the role's view (from CharaterPool) under a new
    /// root that carries the role's CharacterController at the start, registers the role and runs
    /// its Init; GameData.Player is the root, which the camera follows.
    /// </summary>
    public Role CreateRole(int roleId)
    {
        Object.Instantiate(Resources.Load<GameObject>(CAMERA_PATH));

        string path = string.Format(ROLE_PATH, roleId);
        Transform roleTrans = PoolsManager.Instance.GetPrefabFromPool(PoolNameDef.CharaterPool, path);
        if (roleTrans == null)
        {
            ResGameObject res = ObjectLoader.LoadGameObject(path);
            PoolsManager.Instance.AddPrefabToPool(PoolNameDef.CharaterPool, PoolsManager.Instance.CreatePrefabItem(res.pPrefab.transform, 1, 1, 0), path);
            roleTrans = PoolsManager.Instance.GetPrefabFromPool(PoolNameDef.CharaterPool, path);
        }

        GameObject root = new GameObject("Player");
        root.tag = "Player";
        root.layer = (int)LayerMaskDef.RoleLayer;
        CharacterController cc = root.AddComponent<CharacterController>();
        cc.radius = 0.4f;
        cc.height = 1.6f;
        root.transform.position = START_POS;

        // The root is the middle of the role's body, its feet half the controller's height below.
        roleTrans.SetParent(root.transform, false);
        roleTrans.localPosition = new Vector3(0f, -0.8f, 0f);
        roleTrans.localRotation = Quaternion.identity;

        mRunningRole = roleTrans.GetComponent<Role>();
        GameData.Instance.Player = root.transform;
        mRunningRole.Init(roleId);
        mRunningRole.RoleAnimator.Play(AnimNameDefine.Born);
        return mRunningRole;
    }
}
