using UnityEngine;

public class ColorMachine : MonoBehaviour
{
	public ParticleSystem ParticleSystem;
    public bool IsPlaying;
    public Color color;
    public int colorIndex = 0;

    // Use this for initialization
    void Start ()
	{
		
	}
	
    /// <summary>
    /// Repeat calls are ignored until Off runs two seconds later.
    /// </summary>
    public void Execute()
    {
        if (IsPlaying) return;
        IsPlaying = true;
        ParticleSystem.Play();
        // Invoked by name; renaming Off breaks this without error.
        Invoke("Off", 2f);
    }

    private void Off()
    {
        IsPlaying = false;
    }

	// Update is called once per frame
	void Update ()
	{
		
	}
}
