/*
 * Fills a level detail page: resets several children, shows a star group sized to the level's
 * collectibles, sets each star from saved data, writes the caption and the load action's level id,
 * then shows the page. The static constructor builds the shared map from level number to
 * collectible ids before the class is first used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectPageManager : MonoBehaviour {
    public static Dictionary<int,List<int>> LevelCollectionDic;
    int LevelIndex;
	/// <summary>
	/// Children 0, 1, 2 and 7 are hidden so the page starts from a reset state on every call.
	/// </summary>
	public void InitSelectPage(int levelIndex){
		transform.GetChild (0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(7).gameObject.SetActive(false);


        // Level 25 maps to an empty list and shows no stars. A level number missing from the map
        // throws KeyNotFoundException at the lookup below.
        if (levelIndex != 25)
        {
            // For example, level 8 maps to {20, 21, 22, 65}, so "Stars4" is shown and its first
            // four children check starislock20, starislock21, starislock22 and starislock65.
            GameObject go = transform.Find("Stars" + LevelCollectionDic[levelIndex].Count).gameObject;
            go.SetActive(true);

            for (int i = 0; i < LevelCollectionDic[levelIndex].Count; i++)
            {
                // The star's inner child is shown only when the loaded value is 1.
                go.transform.GetChild(i).GetChild(0).gameObject.SetActive(CQ.LoadGameData("starislock" + LevelCollectionDic[levelIndex][i], 0) == 1);
            }

        }
        LevelIndex = levelIndex;
        // LevelIndex and the caption both take the requested level. The load action receives the
        // same id.
        transform.GetChild(6).GetComponent<Text>().text = "第 " + levelIndex + " 关";
		transform.GetChild (3).GetComponent<LoadLevelSceneAction> ().levelId = levelIndex;
		gameObject.SetActive(true);
	}

    /// <summary>
    /// Entries are not added in numeric order; only the keys matter. Levels 1 to 24 share ids 0 to
    /// 61 in sequence, with 65, 62–64 and 66 added to levels 8, 11 and 16. Dictionary.Add throws on
    /// a duplicate key.
    /// </summary>
    static SelectPageManager() {
        Dictionary<int,List<int>> LevelCollection=new Dictionary<int, List<int>>();
        LevelCollection.Add(1, new List<int>() { 0, 1, 2 });
        LevelCollection.Add(2, new List<int>() { 3, 4, 5 });
        LevelCollection.Add(3, new List<int>() { 6, 7, 8 });
        LevelCollection.Add(4, new List<int>() { 9, 10, 11 });
        LevelCollection.Add(5, new List<int>() { 12, 13, 14 });
        LevelCollection.Add(6, new List<int>() { 15, 16, 17});
        LevelCollection.Add(7, new List<int>() { 18, 19 });
        LevelCollection.Add(8, new List<int>() { 20, 21,22,65});
        LevelCollection.Add(9, new List<int>() { 23, 24 });
        LevelCollection.Add(12, new List<int>() { 27, 28 });
        LevelCollection.Add(10, new List<int>() { 25, 26});
        LevelCollection.Add(15, new List<int>() { 36, 37, 38 });
        LevelCollection.Add(16, new List<int>() { 39, 40,66 });
        LevelCollection.Add(17, new List<int>() { 41, 42});
        LevelCollection.Add(18, new List<int>() { 43, 44, 45, 46 });
        LevelCollection.Add(11, new List<int>() { 29,62,63,64 });
        LevelCollection.Add(21, new List<int>() { 53, 54, 55 });
        LevelCollection.Add(19, new List<int>() { 47, 48, 49 });
        LevelCollection.Add(13, new List<int>() { 30, 31, 32});
        LevelCollection.Add(14, new List<int>() { 33, 34, 35});
        LevelCollection.Add(20, new List<int>() { 50, 51, 52});
        LevelCollection.Add(22, new List<int>() { 56, 57, 58, 59 });
        LevelCollection.Add(23, new List<int>() { 60});
        LevelCollection.Add(24, new List<int>() { 61 });
        LevelCollection.Add(25, new List<int>() { });
        LevelCollectionDic = LevelCollection;
    }
}
