/*
 * Three scene commands that each hide the rush-mode and common panels in the current game state
 * and then show one page: level select, characters or endless. The state that is handed one of
 * these commands decides when excute runs. Every page goes through pCurrentGS, so the pages opened
 * here are tracked by that state and deleted when it is destroyed.
 */
using UnityEngine;

public class jumpPageCommand : ISceneCommand 
{
    public jumpPageCommand()
    {
    }

    public void excute()
    {
        // GetUIPage never creates a page, so this hide is skipped when no RushModPanel exists yet.
        RushModPanel rushModPanel = GameStateManager.Instance.pCurrentGS.GetUIPage<RushModPanel>();
        if (rushModPanel != null)
        {
            rushModPanel.Hide();
        }

        // CreateAndGetUIPage builds the CommonPanel if it is absent, so after this command the
        // panel exists but is hidden.
        CommonPanel common = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CommonPanel>();
        if (common != null)
        {
            common.Hide();
        }

        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<PassSelectPanel> ().Show();
    }
}

public class jumpPageCharacter : ISceneCommand
{
    public jumpPageCharacter()
    {
    }

    public void excute()
    {
        RushModPanel rushModPanel = GameStateManager.Instance.pCurrentGS.GetUIPage<RushModPanel>();
        if (rushModPanel != null)
        {
            rushModPanel.Hide();
        }

        CommonPanel common = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CommonPanel>();
        if (common != null)
        {
            common.Hide();
        }

        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CharacterPanel> ().Show();
    }
}

public class jumpPageEndless : ISceneCommand
{
    public jumpPageEndless()
    {
    }

    public void excute()
    {
        RushModPanel rushModPanel = GameStateManager.Instance.pCurrentGS.GetUIPage<RushModPanel>();
        if (rushModPanel != null)
        {
            rushModPanel.Hide();
        }

        CommonPanel common = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CommonPanel>();
        if (common != null)
        {
            common.Hide();
        }

        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<EndlessPanel> ().Show();
    }
}
