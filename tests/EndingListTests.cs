/*
 * LoadEndingListName clears the list's existing rows, then adds one copy of the objText prefab for
 * each line of the text asset, in reverse line order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndingListTests : SceneTest
{
    [Fact]
    public void LoadEndingListNameReplacesTheRowsWithOneTextPerLineInReverse()
    {
        LoadEndingList list = Make<LoadEndingList>("Ending List");
        GameObject row = Host.Prefab(new GameObject("Row", typeof(Text)));
        row.transform.localScale = new Vector3(2, 2, 2);
        Host.Set(list, "objText", row);
        list.endingList = new TextAsset("Director\nArtist\nMusic");
        // The two old rows show that the call replaces earlier children rather than appending to
        // them.
        new GameObject("Old Row").transform.parent = list.transform;
        new GameObject("Old Row").transform.parent = list.transform;

        list.gameObject.SendMessage("LoadEndingListName");

        string[] texts = Enumerable.Range(0, list.transform.childCount)
            .Select(i => list.transform.GetChild(i).GetComponent<Text>().text).ToArray();
        Assert.Equal(new[] { "Music", "Artist", "Director" }, texts);
        // The prefab's scale of 2 is reset to one on the new row.
        Assert.Equal(Vector3.one, list.transform.GetChild(0).localScale);
    }
}
