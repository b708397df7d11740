/*
 * Lists seven haptic feedback kinds, from selection and outcomes to three impact strengths.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;

namespace MoreMountains.NiceVibrations
{
	public enum HapticTypes
	{
		Selection,
		Success,
		Warning,
		Failure,
		LightImpact,
		MediumImpact,
		HeavyImpact
	}
}
