using UnityEngine;

/// <summary>
/// Hiring menu of the attack squad; an ad reward upgrades the squad through it.
/// </summary>
public class HireGangstersMenu : MonoBehaviour {

	public Save_score saves;

	public void UpgradeGangsters () {
		saves.AttackSquadLevel += 1;
	}
}
