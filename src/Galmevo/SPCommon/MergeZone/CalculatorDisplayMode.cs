/*
 * Defines four display modes: AllHoles, WithinPolygon, UnlockedHoles and UnlockedPlusOne.
 */
namespace Galmevo.SPCommon.MergeZone
{
	internal enum CalculatorDisplayMode { AllHoles, WithinPolygon, UnlockedHoles, UnlockedPlusOne }
}
