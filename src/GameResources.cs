/*
 * Loads the Player prefab and the audio mixer from Resources during type initialization and shares
 * them as static fields.
 */
using UnityEngine;

public static class GameResources
{
    public static Player player = Resources.Load("Player", typeof(Player)) as Player;
    public static UnityEngine.Audio.AudioMixer AudioMixer = Resources.Load("AudioMixer", typeof(UnityEngine.Audio.AudioMixer)) as UnityEngine.Audio.AudioMixer;
}
