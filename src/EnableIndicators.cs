using UnityEngine;

public class EnableIndicators : MonoBehaviour
{
    /// <summary>
    /// Returns with no indicator when the pool is empty and cannot grow. An enemy whose name
    /// matches none of the clone names keeps the TargetID the pooled object already had.
    /// </summary>
    public void Spawn(Transform enemy)
    {
        // This object called the EnemyIndicator singleton object from the pooler class and sets it in the spawnObject.
        var spawnObject = EnemyIndicator.current.GetPooledObject();
        // This checks if the spawnObject is null, it will return without spawning the indicator object if this is true.
        if (spawnObject == null) return;

        // Assign the enemy's ID to the indicator if one of the following conditions is given

        // Checks if the enemy type is 1 -------------------
        if (enemy.gameObject.name == "EnemyType11(Clone)" || enemy.gameObject.name == "EnemyType12(Clone)")
        {
            // Set's the indicator's Target ID to the enemies score identification number
            spawnObject.GetComponent<Indicator>().TargetID = enemy.GetComponent<EnemyType1>().ID;
        }

        // Checks if the enemy type is 2 -------------------
        else if (enemy.gameObject.name == "EnemyType21(Clone)" || enemy.gameObject.name == "EnemyType22(Clone)")
        {
            // Set's the indicator's Target ID to the enemies score identification number
            spawnObject.GetComponent<Indicator>().TargetID = enemy.GetComponent<EnemyType2>().ID;
        }

        // Checks if the enemy type is 3 -------------------
        else if (enemy.gameObject.name == "EnemyType31(Clone)" || enemy.gameObject.name == "EnemyType32(Clone)")
        {
            // Set's the indicator's Target ID to the enemies score identification number
            spawnObject.GetComponent<Indicator>().TargetID = enemy.GetComponent<EnemyType3>().ID;
        }

        // Checks if the enemy type is 4 -------------------
        else if (enemy.gameObject.name == "EnemyType41(Clone)" || enemy.gameObject.name == "EnemyType42(Clone)")
        {
            // Set's the indicator's Target ID to the enemies score identification number
            spawnObject.GetComponent<Indicator>().TargetID = enemy.GetComponent<EnemyType4>().ID;
        }

        // Checks if the enemy type is 5 -------------------
        else if (enemy.gameObject.name == "EnemyType51(Clone)" || enemy.gameObject.name == "EnemyType52(Clone)")
        {
            // Set's the indicator's Target ID to the enemies score identification number
            spawnObject.GetComponent<Indicator>().TargetID = enemy.GetComponent<EnemyType5>().ID;
        }

        // Set's the indicator's transform component to the enemy's transform
        spawnObject.GetComponent<Indicator>().TargetTransform = enemy;

        // This sets the gameobject of the indicator prefab to active
        spawnObject.SetActive(true);
    }
}
