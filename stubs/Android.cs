// Device stand-in for the Android permission plug-in: there is no Android here to grant the
// storage permission, so a request is cancelled and nothing is permitted, unless a test's own
// call sets granted.
using System;

public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE
}

public static class UniAndroidPermission
{
    public static bool granted;

    public static bool IsPermitted(AndroidPermission permission)
    {
        return granted;
    }

    public static void RequestPremission(AndroidPermission permission, Action onAllow, Action onDeny)
    {
        if (granted)
            onAllow();
        else
            onDeny();
    }
}
