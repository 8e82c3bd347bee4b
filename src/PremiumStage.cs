using UnityEngine;

/// <summary>
/// The premium stage on the map. It is played with tickets: with enough tickets (first-time ones
/// included) it shows the stage details, else the locked popup that lets the player ask a friend.
/// </summary>
public class PremiumStage : BaseStage
{
	public override void OnClick()
	{
		GameManager.Instance.selectedStageData = baseStageData;

		if (GameManager.Instance.player.tickets + GameManager.Instance.player.firstTimeTickets >= (int)baseStageData.price)
		{
			MenuManager.Instance.PushMenu(GameManager.GameState.UnlockedStageDetailsPopup);
		}
		else
		{
			MenuManager.Instance.PushMenu(GameManager.GameState.PremiumLockedStagePopup);
		}
	}
}
