using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends the waves of enemy ships in from the right edge to free whole-number points and keeps the
/// roots of dead ships, by type, for the next ship of that type.
/// </summary>
public class ShipManager : MonoBehaviour
{
	public static ShipManager instance;

	/// <summary>
	/// Each prefab is a root whose child 0 is the ship, with ShipStats and the ship's script.
	/// </summary>
	public GameObject blueShip, greenShip, brownShip, purpleShip, yellowShip;

	ShipStats.ShipType[] shipTypes;
	GameObject[] shipPrefabs;
	Dictionary<ShipStats.ShipType, List<GameObject>> shipsPool;
	List<Vector3> takenPositions;

	void Awake()
	{
		instance = this;
		shipTypes = new ShipStats.ShipType[] {ShipStats.ShipType.blue, ShipStats.ShipType.green, ShipStats.ShipType.brown, ShipStats.ShipType.purple, ShipStats.ShipType.yellow};
		shipPrefabs = new GameObject[] {blueShip, greenShip, brownShip, purpleShip, yellowShip};
		shipsPool = new Dictionary<ShipStats.ShipType, List<GameObject>>();
		foreach (ShipStats.ShipType type in shipTypes)
		{
			shipsPool.Add(type, new List<GameObject>());
		}
		takenPositions = new List<Vector3>();
	}

	public void SendWave(int numberOfShips)
	{
		for (int i = 0; i < numberOfShips; i++)
		{
			SendShip();
		}
	}

	void SendShip()
	{
		int typeIndex = Random.Range(0, shipTypes.Length);
		List<GameObject> pool = shipsPool[shipTypes[typeIndex]];
		Vector3 position = GetRandomPosition();
		Vector3 start = new Vector3(Consts.maxX + Consts.offset, position.y, -10);
		GameObject root;

		if (pool.Count > 0)
		{
			root = pool[0];
			pool.RemoveAt(0);
			root.transform.position = start;
			root.SetActive(true);
			root.transform.GetChild(0).GetComponent<ShipStats>().Reset();
			root.transform.GetChild(0).GetComponent<IShip>().SetStats();
		}
		else
		{
			root = (GameObject)Instantiate(shipPrefabs[typeIndex], start, Quaternion.identity);
		}

		IShip ship = root.transform.GetChild(0).GetComponent<IShip>();
		ship.SetPosition(position.x, position.y);
		ship.StartPositioning();
		LevelManager.instance.RegisterObject(root);
	}

	/// <summary>
	/// Picks among the points that no live ship holds and holds the one it returns until
	/// UnregisterPosition frees it. The casts to int round the bounds towards zero, so inwards.
	/// </summary>
	public Vector3 GetRandomPosition()
	{
		List<Vector3> freePositions = new List<Vector3>();
		for (int x = (int)(Consts.minX + Consts.offset); x <= Consts.maxX - Consts.offset; x++)
		{
			for (int y = (int)(Consts.minY + Consts.offset); y <= Consts.maxY - Consts.offset; y++)
			{
				Vector3 position = new Vector3(x, y, -10);
				if (!takenPositions.Contains(position))
				{
					freePositions.Add(position);
				}
			}
		}

		Vector3 randomPosition = freePositions[Random.Range(0, freePositions.Count)];
		takenPositions.Add(randomPosition);
		return randomPosition;
	}

	public void UnregisterPosition(int x, int y)
	{
		takenPositions.Remove(new Vector3(x, y, -10));
	}

	public void ReaddShipIntoPool(ShipStats.ShipType type, GameObject root)
	{
		shipsPool[type].Add(root);
	}
}
