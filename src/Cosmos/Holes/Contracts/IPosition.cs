/*
 * A 3D position contract; unlike PositionOptionalZ, Z is always required.
 */
namespace Cosmos.Holes.Contracts
{
	public interface IPosition
	{
		decimal X { get; set; }
		decimal Y { get; set; }
		decimal Z { get; set; }
	}
}
