/*
 * Owns six audio sources and three mute flags. Start reads the flags from PlayerPrefs and applies
 * them to the sources. Each toggle method flips its flag, switches the matching sources and saves
 * the flag. audio0 follows the music flag, and audio1 to audio5 follow the sound flag. The SoundN
 * methods load a clip by index and play it on source N, and other scripts reach them through
 * Singleton<ControllerSound>.Instance.
 */
using UnityEngine;

public class ControllerSound : Singleton<ControllerSound> {

    /// <summary>
    /// Each flag is 0 for on and 1 for muted, the same values stored under the PlayerPrefs keys of
    /// the same names.
    /// </summary>
    public int isMuteMusic;
    public int isMuteSound;
    public int isMuteAll;

    public AudioSource audio0;
    public AudioSource audio1;
    public AudioSource audio2;
    public AudioSource audio3;
    public AudioSource audio4;
    public AudioSource audio5;
    /// <summary>
    /// Sound0 to Sound3 index listSound, while Sound4 and Sound5 index the two character lists, so
    /// an index must fit the list used by that source.
    /// </summary>
    public AudioClip[] listSound;
    public AudioClip[] listSoundCharacterNu;
    public AudioClip[] listSoundCharacterNam;

	// Use this for initialization
	void Start () {
        isMuteMusic = PlayerPrefs.GetInt("isMuteMusic", 0);
        isMuteSound = PlayerPrefs.GetInt("isMuteSound", 0);
        isMuteAll = PlayerPrefs.GetInt("isMuteAll", 0);
        LoadSound();
    }

    void LoadSound()
    {
        // isMuteAll overrides the other two flags, and a stored value other than 0 or 1 leaves
        // every source as it was.
        if (isMuteAll == 0)
        {
            if (isMuteMusic == 0)
            {
                audio0.enabled = true;
            }
            else
            {
                audio0.enabled = false;
                
            }
            if (isMuteSound == 0)
            {
                audio1.enabled = true;
                audio2.enabled = true;
                audio3.enabled = true;
                audio4.enabled = true;
                audio5.enabled = true;
            }
            else
            {
                audio1.enabled = false;
                audio2.enabled = false;
                audio3.enabled = false;
                audio4.enabled = false;
                audio5.enabled = false;
            }

        }
        else if (isMuteAll == 1)
        {
            audio0.enabled = false;
            audio1.enabled = false;
            audio2.enabled = false;
            audio3.enabled = false;
            audio4.enabled = false;
            audio5.enabled = false;
        }
        // Always loads clip 0 onto the music source and calls Play, whatever the flags say.
        Sound0(0);
    }

    public void Sound0(int i)
    {
        audio0.clip = listSound[i];
        audio0.Play();
    }

    public void Sound1(int i)
    {
        audio1.clip = listSound[i];
        audio1.Play();
    }

    public void Sound2(int i)
    {
        audio2.clip = listSound[i];
        audio2.Play();
    }

    public void Sound3(int i)
    {
        audio3.clip = listSound[i];
        audio3.Play();
    }

    public void Sound4(int i)
    {
        audio4.clip = listSoundCharacterNu[i];
        audio4.Play();
    }

    public void Sound5(int i)
    {
        audio5.clip = listSoundCharacterNam[i];
        audio5.Play();
    }

    public void MuteMusic()
    {
        // Clip 1 is played as a click before the flag is toggled.
        Sound1(1);
        if (isMuteMusic == 0)
        {
            audio0.enabled = false;
            isMuteMusic = 1;
        }
        else if (isMuteMusic == 1)
        {
            audio0.enabled = true;
            isMuteMusic = 0;
        }
        // Saved at once so that the next Start reads the new value.
        PlayerPrefs.SetInt("isMuteMusic", isMuteMusic);
    }

    public void MuteSound()
    {
        Sound1(1);
        if (isMuteSound == 0)
        {
            audio1.enabled = false;
            audio2.enabled = false;
            audio3.enabled = false;
            audio4.enabled = false;
            audio5.enabled = false;
            isMuteSound = 1;
        }
        else if (isMuteSound == 1)
        {
            audio1.enabled = true;
            audio2.enabled = true;
            audio3.enabled = true;
            audio4.enabled = true;
            audio5.enabled = true;
            isMuteSound = 0;
        }
        PlayerPrefs.SetInt("isMuteSound", isMuteSound);
    }

    public void MuteAll()
    {
        // Unmuting all enables every source even when isMuteMusic or isMuteSound is 1, and those
        // two flags keep their values.
        Sound1(1);
        if (isMuteAll == 0)
        {
            audio0.enabled = false;
            audio1.enabled = false;
            audio2.enabled = false;
            audio3.enabled = false;
            audio4.enabled = false;
            audio5.enabled = false;
            isMuteAll = 1;
        }
        else if (isMuteAll == 1)
        {
            audio0.enabled = true;
            audio1.enabled = true;
            audio2.enabled = true;
            audio3.enabled = true;
            audio4.enabled = true;
            audio5.enabled = true;
            isMuteAll = 0;
        }
        PlayerPrefs.SetInt("isMuteAll", isMuteAll);
    }
}
