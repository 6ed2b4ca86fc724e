using UnityEngine;

/// <summary>
/// Shows newMark while any slot of the gallery root still shows its new badge (slot child 2).
/// </summary>
public class CQCheckNewItem : MonoBehaviour
{
    public Transform root;
    public GameObject newMark;

    public void CheckNew()
    {
        bool anyNew = false;
        // Child 0 of root is the slot template.
        for (int i = 1; i < root.childCount; i++)
        {
            anyNew |= root.GetChild(i).GetChild(2).gameObject.activeSelf;
        }
        newMark.SetActive(anyNew);
    }
}
