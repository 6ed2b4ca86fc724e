// Stand-in for the analytics SDK (not rebuilt): it logs each event with its parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TalkingDataController
{
    public void OnEvent(string id) => Debug.Log("[event] " + id);

    public void OnEvent(string id, Dictionary<string, string> parameters) =>
        Debug.Log("[event] " + id + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
}
