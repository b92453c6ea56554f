using UnityEngine;

/// <summary>
/// The player's state in the scene: money, the attack squad, and the building being worked on.
/// </summary>
public class Save_score : MonoBehaviour {

	public bool Pause;
	public int CurrentBuildingID;
	public int AttackSquadMembers;
	public int AttackSquadLevel = 1;
	public int Money;
	public AreaBuildingScript TempBuilding;

	public void AddMoney (int amount) {
		Money += amount;
	}

	public void DecreaseMoney (int amount) {
		Money -= amount;
	}
}
