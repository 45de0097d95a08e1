/*
 * Holds one touch-driven ability callback together with an ID and a ready flag.
 */
using UnityEngine;

public class AbilityUsage{
	public delegate void UseAbility(Touch touch);
	public UseAbility abilityReference;
	public string ID;
	public bool readyToUse = true;

	public void UseStoredAbility(Touch touch){
		abilityReference(touch);
	}
}
