using UnityEngine;

/// <summary>
/// The same traffic car in a two-way group; scoreScript and the police tell them apart by the
/// group's name.
/// </summary>
public class TrafficControlTwoWay : TrafficControl {
}
