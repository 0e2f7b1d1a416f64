// Stand-in for the Android permission request (not the device's): it prints the request.
using UnityEngine;

public class AndroidPermissionsUsage
{
    public static AndroidPermissionsUsage Instance { get; } = new AndroidPermissionsUsage();

    public void InitiatePermissionsUsage()
    {
        Debug.Log("Permissions: requested");
    }
}
