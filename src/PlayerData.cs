/*
 * Serializable holder for five boolean flags and a view distance.
 */
using System;

[Serializable]
class PlayerData
{
	public bool AO, AA, B, DOF, LA;
	public float viewDistance;
}
