/*
 * Lazily created singleton holding flags shared by the gameplay scripts; being a plain class, it
 * survives scene reloads.
 */
using UnityEngine;

public class GameManager
{

    private static GameManager instance;
    public bool isAttack;
    public bool playerAttack;
    public bool isEnemyAttack;
    public bool isGameOver;
    public bool isLevelComplete;
    public bool timeStatus;

    /// <summary>
    /// The constructor is private, so Instance is the only way to get the object.
    /// </summary>
    private GameManager() { }
    public static GameManager Instance
    {

        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }

    }
}
