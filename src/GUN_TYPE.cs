/*
 * The guns of the game; Constants builds PlayerPrefs keys from the member names.
 */
public enum GUN_TYPE
{
	AK47,
	M9GUN,
	HKGUN,
	M4A1,
	SNIPER
}
