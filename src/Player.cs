/*
 * Binds one player to a gamepad index; pressing Y kills it. A kill runs once: it drops the player
 * from the camera's tracked list, raises killed, asks GameManager to queue a respawn and plays a
 * short particle effect. Items are held in GameManager's per-index bitflag store, not on this
 * object, and collecting one also updates the HUD canvas for that index.
 */
using UnityEngine;
using XInputDotNetPure;
using System;
using UnityStandardAssets._2D;

public class Player : MonoBehaviour
{
    [SerializeField]
    private PlayerIndex index;

    public PlayerIndex Index
    {
        get
        {
            return this.index;
        }
    }



    /// <summary>
    /// Update calls Kill on every frame Y is held, so this flag makes every call after the first
    /// return at once.
    /// </summary>
    private bool dead = false;

    [SerializeField]
    private Transform particles;

    /// <summary>
    /// Raised with the player's GameObject as sender, not this component.
    /// </summary>
    public event EventHandler<EventArgs> killed;


    void Start()
    {
        
    }
    void Update()
    {
        if (GamePad.GetState(index).Buttons.Y == ButtonState.Pressed)
            Kill();
    }

    public void Kill()
    {
        if (dead)
            return;

        Camera.main.GetComponent<SmashBrosCamera>().players.Remove(this.transform);
        dead = true;
        OnKilled(new EventArgs(), this.gameObject);
        GameManager.Instance.EnquePlayerSpawn(this.index, this.gameObject);

        var part = Instantiate(particles);
        part.position = this.transform.position;
        Destroy(part.gameObject, 2);
    }

    /// <summary>
    /// The null check skips raising the event when nothing is subscribed.
    /// </summary>
    void OnKilled(EventArgs e, System.Object sender)
    {
        if (killed != null)
            killed(sender, e);
    }

    public bool HasItem(Items item)
    {
        switch (item)
        {
            case Items.Blood:
                // Masks the stored flags: a player holding Blood and Eye gets true for Eye and
                // false for Rat, and unlisted items return false.
                return (GameManager.Instance.itemStore[index] & ItemBitflags.Blood) == ItemBitflags.Blood;
            case Items.Book:
                return (GameManager.Instance.itemStore[index] & ItemBitflags.Book) == ItemBitflags.Book;
            case Items.Candle:
                return (GameManager.Instance.itemStore[index] & ItemBitflags.Candle) == ItemBitflags.Candle;
            case Items.Eye:
                return (GameManager.Instance.itemStore[index] & ItemBitflags.Eye) == ItemBitflags.Eye;
            case Items.Rat:
                return (GameManager.Instance.itemStore[index] & ItemBitflags.Rat) == ItemBitflags.Rat;
            case Items.Shroom:
                return (GameManager.Instance.itemStore[index] & ItemBitflags.Shroom) == ItemBitflags.Shroom;
            default:
                break;
        }
        return false;
    }

    public void Collect(Items item)
    {
        switch (item)
        {
            case Items.Blood:
                // OR-ing makes collection idempotent, so collecting the same item twice leaves the
                // flags unchanged.
                GameManager.Instance.itemStore[index] |= ItemBitflags.Blood;
                break;
            case Items.Book:
                GameManager.Instance.itemStore[index] |= ItemBitflags.Book;
                break;
            case Items.Candle:
                GameManager.Instance.itemStore[index] |= ItemBitflags.Candle;
                break;
            case Items.Eye:
                GameManager.Instance.itemStore[index] |= ItemBitflags.Eye;
                break;
            case Items.Rat:
                GameManager.Instance.itemStore[index] |= ItemBitflags.Rat;
                break;
            case Items.Shroom:
                GameManager.Instance.itemStore[index] |= ItemBitflags.Shroom;
                break;
            default:
                break;
        }
        // Runs for every item value, including ones that set no flag; the canvas list is indexed
        // by the player index cast to int.
        GameManager.Instance.canvasManager[(int)index].GetComponent<CanvasManager>().CollectItem(item);
    }
}
