/*
 * Returning false lets the owner, not the server, drive the synced animation state.
 */
using Unity.Netcode.Components;

public class OwnerNetworkAnimator : NetworkAnimator
{
    protected override bool OnIsServerAuthoritative()
    {
        return false;
    }
}
