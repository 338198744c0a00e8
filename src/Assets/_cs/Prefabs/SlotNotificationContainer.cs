using UnityEngine;

public class SlotNotificationContainer : MonoBehaviour {

    private int sound_number_ = 1;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void PlaySound() {
        // The clip name is built from sound_number_, which defaults to 1. For example, 2 gives
        // "16_Combo Hit MIssile 2v". Playback is attached to the parent transform.
        Framework.Instance.audio_manager().Play("16_Combo Hit MIssile " + sound_number_ + "v", transform.parent.transform, 1.0f, 1.0f, false);
    }

    public void SetSoundNumber(int sound_number) {
        sound_number_ = sound_number;
    }
}
