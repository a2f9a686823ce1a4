/*
 * Runs the end-of-game screen: it decides victory, defeat or tie, loads the matching title and
 * accent textures, and plays sounds and effects. It then reveals either campaign panels or a
 * tap-to-continue prompt. ShowResult picks one of two coroutines: one judges the result from the
 * local player, and the pass-and-play one names the winner. The result is kept in _resultType,
 * which OnResultClick reads later; the other button handlers hand straight off to GameController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUIResultDialog : MonoBehaviour {

    private const string kBaseResourcePath = "VictoryDefeatScreen/";

    public UILabel LblReason;
    public Animation AnimMain;
    public UITexture TexResultText;
    public UITexture TexLeftAccent;
    public UITexture TexRightAccent;
    public UITexture TexDaqanCrown;
    public TweenAlpha TapContinueTween;
    public UILabel TapContinue;
	public GameObject ParentCampaignVictory;
	public UIGrid LayoutRewards;
	public UIMissionReward[] Rewards;
	public GameObject ParentCampaignDefeat;

    public ParticleSystem VictoryFX;

    /// <summary>
    /// Either coroutine sets this before the dialog becomes visible, and OnResultClick reads it.
    /// </summary>
    private GameResult.ResultType _resultType;

    private void OnDestroy()
    {
        // This releases the four textures that the result coroutines load.
        UITextureResourceWrapper.ResourceWrapperUnload(TexResultText);
        UITextureResourceWrapper.ResourceWrapperUnload(TexLeftAccent);
        UITextureResourceWrapper.ResourceWrapperUnload(TexRightAccent);
        UITextureResourceWrapper.ResourceWrapperUnload(TexDaqanCrown);
    }

    public void ShowResult(Mission toLoad, GameResult result, bool isPassAndPlay = false)
    {
        if (!isPassAndPlay)
        {
            // The coroutine runs on the persistent object rather than on this one, so it can start
            // while this dialog is still inactive; the coroutine activates the dialog itself.
            PersistentGameObject.Instance.StartCoroutine(CoroutineShowResult(toLoad, result));
        }
        else
        {
            PersistentGameObject.Instance.StartCoroutine(CoroutineShowResultPassPlay(toLoad, result));
        }
	}

	public void OnContinueCampaign()
	{
		GameController.Instance.GameConfirmed();
	}

	public void OnReplayMission()
	{
		GameController.Instance.RestartLevel();
	}

	public void OnReturnToMap()
	{
		GameController.Instance.ReturnToMap();
	}

    public void OnReturnMainMenu()
    {
        GameController.Instance.ReturnToMainMenu();
    }

    /// <summary>
    /// In a campaign, only a victory responds to this tap; after a defeat or tie it does nothing.
    /// Outside a campaign, any result returns to the main menu.
    /// </summary>
    public void OnResultClick()
    {
        if (GameController.Instance.IsCampaignGame)
        {
            if(_resultType == GameResult.ResultType.Victory)
		    {
			    OnContinueCampaign();
		    }
        }
        else
        {
            OnReturnMainMenu();
        }
    }

    private IEnumerator CoroutineShowResult(Mission toLoad, GameResult gameResult)
    {
        PlayerController localPlayer = GameController.Instance.LocalPlayer;

	    // A tie result takes priority over the winner ID. Otherwise the local player's ID decides:
	    // for example, winner 2 with local ID 1 gives Defeat.
	    if(gameResult.Result == GameResult.GameOverID.GameOver_Tie)
	    {
		    _resultType = GameResult.ResultType.Tie;
	    }
	    else
	    {
		    _resultType = gameResult.WinningPlayerID == localPlayer.Data.ID ? GameResult.ResultType.Victory : GameResult.ResultType.Defeat;
	    }

		// This font is smaller than in pass-and-play, where the label holds only a name or "Draw".
		LblReason.fontSize = 20;
        LblReason.text = gameResult.GetMissionResultDescription(_resultType, toLoad.MissionID);

	    DebugBehaviour.Log("Show Result: " + toLoad + " PlayerVictory: " + _resultType + " Result Text: " + LblReason.text);

        string resultResourcePath = string.Empty;
	    switch(_resultType)
	    {
		    case GameResult.ResultType.Defeat:
                AudioController.StopMusic();
                AudioController.Play(SoundHookID.UI_Player_MissionDefeat);
                AudioController.Play(SoundHookID.UI_Player_DefeatResult);
                resultResourcePath = "loss";
			    break;
		    case GameResult.ResultType.Tie:
                AudioController.StopMusic();
                AudioController.Play(SoundHookID.UI_Player_MissionDefeat);
                AudioController.Play(SoundHookID.UI_Player_DefeatResult);
                resultResourcePath = "draw";
			    break;
		    case GameResult.ResultType.Victory:
                AudioController.StopMusic();
                AudioController.Play(SoundHookID.UI_Player_MissionVictory);
                AudioController.Play(SoundHookID.UI_Player_VictoryResult);
                resultResourcePath = "victory";
			    break;
	    }
        // The title path is the base folder plus the name chosen above, for example
        // "VictoryDefeatScreen/victory".
        UITextureResourceWrapper.ResourceWrapperLoad(TexResultText, kBaseResourcePath + resultResourcePath);
        // A defeat drops the crown and uses loss laurels; a tie or victory gets the crown and
        // victory laurels.
        if(_resultType == GameResult.ResultType.Defeat)
        {
            UITextureResourceWrapper.ResourceWrapperUnload(TexDaqanCrown);
            UITextureResourceWrapper.ResourceWrapperLoad(TexLeftAccent, kBaseResourcePath + "loss-laurel");
            UITextureResourceWrapper.ResourceWrapperLoad(TexRightAccent, kBaseResourcePath + "loss-laurel");
        }
        else
        {
            UITextureResourceWrapper.ResourceWrapperLoad(TexDaqanCrown, kBaseResourcePath + "victory-crown");
            UITextureResourceWrapper.ResourceWrapperLoad(TexLeftAccent, kBaseResourcePath + "victory-laurel");
            UITextureResourceWrapper.ResourceWrapperLoad(TexRightAccent, kBaseResourcePath + "victory-laurel");
        }
        // The textures are set before the dialog is activated, so it appears with its final art.
        gameObject.SetActive(true);
        GameUIManager.Instance.DarkeningAllUI.ShowDarkening();

        yield return new WaitForSeconds(0.2f);

        if(_resultType == GameResult.ResultType.Victory)
        {
            VictoryFX.gameObject.SetActive(true);
            VictoryFX.Play();
        }

		// The coroutine waits until AnimMain stops before showing the follow-up panels; if the
		// animation is not playing, the loop passes at once.
		while(AnimMain.isPlaying)
		{
            yield return null;
		}

		// A CampaignData component on the persistent object decides between the campaign panels
		// and the plain tap-to-continue prompt.
		CampaignData campaign = PersistentGameObject.Instance.gameObject.GetComponent<CampaignData>();

		if(campaign != null)
		{
			switch(_resultType)
			{
				case GameResult.ResultType.Defeat:
				case GameResult.ResultType.Tie:
                    ParentCampaignDefeat.gameObject.SetActive(true);
                    break;
				case GameResult.ResultType.Victory:
                    ParentCampaignVictory.gameObject.SetActive(true);

					List<MissionRewardBase> missionRewards = toLoad.Rewards;
					
					DebugBehaviour.Log("Showing Rewards: " + missionRewards.Count);

					int numUsedViews = 0;
					MissionRewardBase curReward = null;
					// Rewards with ShowReward false are skipped, and views are filled in order
					// until they run out. For example, three views and rewards [shown, hidden,
					// shown, shown] fill views 0, 1 and 2 from rewards 0, 2 and 3.
					for(int i = 0; i < missionRewards.Count; i++)
					{
						if(numUsedViews >= Rewards.Length)
						{
							break;
						}

						curReward = missionRewards[i];

						if(curReward.ShowReward)
						{
							Rewards[numUsedViews].LoadReward(curReward);
							// Each filled view starts at zero scale, and the increment moves on to
							// the next free view.
							Rewards[numUsedViews++].gameObject.transform.localScale = Vector3.zero;
						}
					}

					// Unused views are deactivated before the grid is repositioned.
					for(int i = numUsedViews; i < Rewards.Length; i++)
					{
                        NGUITools.SetActive(Rewards[i].gameObject, false);
					}
					
					LayoutRewards.Reposition();

                    break;
			}

		}
		else
		{
            TapContinueTween.gameObject.SetActive(true);
		}

		yield break;
	}

    /// <summary>
    /// Pass-and-play never reports a defeat. The result is a tie when the game result says so or
    /// when the winner ID matches no player; otherwise it is a victory for that player.
    /// </summary>
    private IEnumerator CoroutineShowResultPassPlay(Mission toLoad, GameResult gameResult)
    {
        PlayerController winningPlayer = GameController.Instance.GetPlayerForID(gameResult.WinningPlayerID);

        if (winningPlayer == null || gameResult.Result == GameResult.GameOverID.GameOver_Tie)
        {
            _resultType = GameResult.ResultType.Tie;
        }
        else
        {
            _resultType = GameResult.ResultType.Victory;
        }

        string resultResourcePath = string.Empty;
        switch (_resultType)
        {
            case GameResult.ResultType.Victory:
                AudioController.StopMusic();
                AudioController.Play(SoundHookID.UI_Player_MissionVictory);
                AudioController.Play(SoundHookID.UI_Player_VictoryResult);
                resultResourcePath = "victory";
                break;
            case GameResult.ResultType.Tie:
                AudioController.StopMusic();
                AudioController.Play(SoundHookID.UI_Player_MissionDefeat);
                AudioController.Play(SoundHookID.UI_Player_DefeatResult);
                resultResourcePath = "draw";
                break;
        }

        // The large label shows the winner's name or "Draw" in a bigger font, and the mission
        // description moves into the TapContinue label.
        string reasonText = _resultType == GameResult.ResultType.Victory ? winningPlayer.Data.PlayerName : "Draw";
        LblReason.fontSize = 30;
        LblReason.text = reasonText;

        TapContinue.text = gameResult.GetMissionResultDescription(_resultType, toLoad.MissionID);

        DebugBehaviour.Log("Show Result: " + toLoad + " PlayerVictory: " + _resultType + " Result Text: " + LblReason.text);

        AudioController.StopMusic();

        UITextureResourceWrapper.ResourceWrapperLoad(TexResultText, kBaseResourcePath + resultResourcePath);
        // The crown and victory laurels are loaded for both outcomes here.
        UITextureResourceWrapper.ResourceWrapperLoad(TexDaqanCrown, kBaseResourcePath + "victory-crown");
        UITextureResourceWrapper.ResourceWrapperLoad(TexLeftAccent, kBaseResourcePath + "victory-laurel");
        UITextureResourceWrapper.ResourceWrapperLoad(TexRightAccent, kBaseResourcePath + "victory-laurel");

        gameObject.SetActive(true);
        GameUIManager.Instance.DarkeningAllUI.ShowDarkening();

        yield return new WaitForSeconds(0.2f);

        if (_resultType == GameResult.ResultType.Victory)
        {
            VictoryFX.gameObject.SetActive(true);
            VictoryFX.Play();
        }

        while (AnimMain.isPlaying)
        {
            yield return null;
        }
        
        // Pass-and-play always ends on the tap-to-continue prompt, with no campaign panels.
        TapContinueTween.gameObject.SetActive(true);

        yield break;
    }
}
