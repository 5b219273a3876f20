/*
 * Plays a short slow-motion egg overlay. PlayAnimation activates the object, finds the camera
 * tagged MainCamera and the object tagged Player, and starts the ShowEggAnimation coroutine. The
 * coroutine slows time, hides three camera layers, stops the role and the follow camera, and shows
 * a background in front of the camera. It then fades a vista image in, restores the layers, fades
 * the image out, and puts time, role speed and camera movement back. Awake must have cached the
 * background images before PlayAnimation runs.
 */
using UnityEngine;
using System.Collections;

public class EggSkillCanvas : MonoBehaviour {

    Canvas EggCanvas;
    Camera MainCamera;
    SmoothFollow CameraFollow;
    MainRoleAnimController RoleAnimController;
    GameObject EggBackGround;
    UnityEngine.UI.Image EggSilhouette;
    UnityEngine.UI.Image EggVista;

    void Awake()
    {
        EggCanvas = transform.GetComponent<Canvas>();
        EggBackGround = transform.FindChild("BackGround").gameObject;
        EggSilhouette = EggBackGround.transform.FindChild("EggSilhouette").GetComponent<UnityEngine.UI.Image>();
        EggVista = EggBackGround.transform.FindChild("EggVista").GetComponent<UnityEngine.UI.Image>();

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The return value reports whether an object tagged MainCamera was found; the fields keep
    /// their old values when none is.
    /// </summary>
    bool SetCamera()
    {
        if (GameObject.FindGameObjectWithTag("MainCamera") != null)
        {
            MainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
            CameraFollow = MainCamera.GetComponent<SmoothFollow>();
            return true;
        }
        return false;
    }

    bool SetRoleAnimController()
    {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            // The role controller is taken from the first child of the Player-tagged object.
            RoleAnimController = GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).GetComponent<MainRoleAnimController>();
            return true;
        }
        return false;
    }

    public void PlayAnimation()
    {
        gameObject.SetActive(true);
        SetCamera();
        SetRoleAnimController();
        // The coroutine is started by name so it can be stopped by the same string at its end.
        StartCoroutine("ShowEggAnimation");
    }

    IEnumerator ShowEggAnimation()
    {
        // A time scale of 0.1 gives the slow motion. The yield-null waits below count rendered
        // frames, which the time scale does not affect.
        Time.timeScale = 0.1f;
        SetCameraCullingMask(false);
        RoleAnimController.SetSpeed(0.0f);
        CameraFollow.StopCameraMove();
        EggBackGround.SetActive(true);
        // The background is placed 20 units along world z from the camera.
        EggBackGround.transform.position = new Vector3(MainCamera.transform.position.x, MainCamera.transform.position.y, MainCamera.transform.position.z + 20);
        yield return null;

        int spacetime = 0;
        Color VistaColor = Color.white;
        // For 60 frames the camera follow is stopped again on each frame.
        while (spacetime < 60)
        {
            spacetime++;
            CameraFollow.StopCameraMove();
            yield return null;
        }
        spacetime = 0;
        // spacetime goes from 1 to 5, so alpha steps 0.25, 0.5, 0.75, 1.0, 1.25 over five frames.
        while (spacetime <= 4)
        {
            spacetime++;
            VistaColor.a = spacetime * 0.25f;
            EggVista.color = VistaColor;
            yield return null;
        }

        SetCameraCullingMask(true);
        EggBackGround.SetActive(false);

        // Counting down from 4, the decrement comes first, so alpha steps 0.75, 0.5, 0.25, 0,
        // -0.25 over five frames.
        spacetime = 4;
        while (spacetime >= 0)
        {
            spacetime--;
            VistaColor.a = spacetime * 0.25f;
            EggVista.color = VistaColor;
            yield return null;
        }

        // Time scale, role speed and camera follow are restored only after both fades finish.
        Time.timeScale = 1.0f;
        RoleAnimController.SetSpeed(RoleAnimController.MaxSpeed);
        CameraFollow.RestartCameraMove();
        StopCoroutine("ShowEggAnimation");
        yield return null;
    }

    void SetCameraCullingMask(bool open)
    {
        if (open)
        {
            // Each line sets or clears one layer bit (0, 8 and 13) in the mask, and all other
            // layers keep their current state.
            MainCamera.cullingMask |= (1 << 0);
            MainCamera.cullingMask |= (1 << 8);
            MainCamera.cullingMask |= (1 << 13);
        }
        else
        {
            MainCamera.cullingMask &= ~(1 << 0);
            MainCamera.cullingMask &= ~(1 << 8);
            MainCamera.cullingMask &= ~(1 << 13);
        }
    }
}
