/*
 * Serializable data for one panel: its image and audio, math-problem settings, music change,
 * health changes and a jump index that defaults to -1.
 */
using UnityEngine;

[System.Serializable]
public class Panel
{
    public Sprite image;
    public AudioClip audio;
    public bool isMathProblem;
    public float mathTime;
    public int difficulty;
    public int winIndex;
    public bool changeMusic;
    public AudioClip newSong;
    public bool removeHealth;
    public bool addHealth;
    public int jumpTo = -1;

    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
