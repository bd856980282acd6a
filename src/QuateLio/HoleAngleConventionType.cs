/*
 * Lists the reference conventions available for expressing hole angles, alongside a default.
 */
namespace QuateLio;

public enum HoleAngleConventionType
{
	Default,
	ZeroUp,
	ZeroHorizPosUp,
	ZeroHorizPosDown,
	ZeroDown
}
