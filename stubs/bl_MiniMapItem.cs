// Stand-in for the minimap package's item (not the package): the item's icon object, made when the
// item starts; the map itself is drawing, which the stand-in skips.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public GameObject cacheItem;

    void Start()
    {
        cacheItem = new GameObject(name + "Icon");
    }
}
