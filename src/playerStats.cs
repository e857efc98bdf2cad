using UnityEngine;

/// <summary>
/// State of the home player; handOccupied is true while a hand holds something.
/// </summary>
public class playerStats : MonoBehaviour
{
    public bool handOccupied;
}
