/*
 * Tile effect component whose active flag is set by overridable toggles; the base Use only writes
 * a log message.
 */
using UnityEngine;

public class TileEffect : MonoBehaviour
{
    public bool active = true;
    public TileEffectType type;

    public bool stopsMovement;

    public virtual void Activate() => active = true;
    public virtual void Deactivate() => active = false;
    public virtual void Switch() => active = !active;
    public virtual void Use() => Debug.Log("Base class use method");
}
