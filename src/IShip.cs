/// <summary>
/// What ShipManager calls on every enemy ship it sends: its stats, the point it flies to and the
/// start of the flight.
/// </summary>
public interface IShip
{
	void SetStats();
	void SetPosition(float x, float y);
	void StartPositioning();
}
