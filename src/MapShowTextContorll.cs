/*
 * At Start, stores each RowTexts entry's children in mapShowText as [child, row] and hides them.
 * At most 10 children per row and 20 rows fit the array.
 */
using UnityEngine;

public class MapShowTextContorll : MonoBehaviour
{

    public Transform[,] mapShowText = new Transform[10, 20];
    public GameObject[] RowTexts;
    // Use this for initialization
    void Start()
    {
        // Rows fill the second index and each row's children fill the first.
        for (int j = 0; j < RowTexts.Length; j++)
        {
            int childI = 0;
            foreach (Transform child in RowTexts[j].transform)
            {
                mapShowText[childI, j] = child;
                mapShowText[childI, j].gameObject.SetActive(false);
                childI++;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetColor()
    {

    }
}
