/*
 * Handles clicks on this scene's interactive objects: after the shared connect sound, only the
 * door object acts, playing the sequence back to the aft deck.
 */
using UnityEngine;
using AldaRex;

public class Scene016_InteractiveObject : HUDBox {
    public Scene016ObjectType objectType;

    protected override void Started () {
        base.Started ();
    }

    protected override void onEnter () {
        base.onEnter ();
        SoundManager.instance.PlaySFX (SFXType.SFX_Connect, Vector3.zero,  1f);
        if(objectType == Scene016ObjectType.DoorGoBackToAftDeck) {
            SequenceManager.instance.PlaySequence (SequenceScene016Type.GoBackToAftDeck);
        }
    }
}
