// Stand-in for the share plug-in: nothing is posted; the title and address that would be shared
// are logged.
using UnityEngine;

public static class SocialNetworks
{
    public static void ShareURL(string title, string url) => Debug.Log("[share] " + title + " " + url);
}
