/*
 * Reacts to the logo cut-scene movie. Start marks fromWhat as 0. When the movie starts, the
 * background moves to this object at z -2 with state 3. When the preloader item starts, the
 * background switches to state 0 and the preloader is shown. When the movie ends, kNextSceneToLoad
 * is loaded.
 */
using UnityEngine;

public class TalreLorLogoSceneMovieEvent : KICutSceneMovieEvent
{
    protected KGUIPreLoader kPreLoader = null;

    protected KGUIBackground kGUIBackground = null;

    /// <summary>
    /// Scene name passed to LoadScene when the movie ends; it is set per scene in the inspector.
    /// </summary>
    public string kNextSceneToLoad = "none";

    public TalreLorLogoSceneMovieEvent()
        : base()
    { }
    void Awake()
    {
        kPreLoader = UnityEngine.Object.FindObjectOfType(typeof(KGUIPreLoader)) as KGUIPreLoader;
        kGUIBackground = UnityEngine.Object.FindObjectOfType(typeof(KGUIBackground)) as KGUIBackground;
    }

    void Start()
    {
        KApplication.kInstance.GetEnvironment().SetInteger("fromWhat", 0);
    }

    public override void OnMovieStart()
    {
        if (kGUIBackground != null)
        {
            Vector3 pos = this.transform.position;
            pos.z = -2.0f;
            kGUIBackground.transform.position = pos;
            kGUIBackground.SetState("state", 3);
        }

        if (kGUIBackground != null)
        {
            kGUIBackground.SetState("state", 3);
        }
    }

    public override void OnMovieEnd()
    {
        KApplication.kInstance.LoadScene(kNextSceneToLoad);
    }

    /// <summary>
    /// Only the item named preloader has an effect; every other item name falls through with
    /// nothing done.
    /// </summary>
    public override void OnMovieItemStart(string name)
    {
        if(name == "gamename")
        {
        }
        else if (name == "preloader")
        {
            if (kGUIBackground != null)
            {
                kGUIBackground.SetState("state", 0);
            }

            if (kPreLoader != null)
            {
                kPreLoader.Show();
            }
        }
    }

    public override void OnMovieItemEnd(string name)
    {
        if (name == "logo")
        {
        }
        else if(name == "gamename")
        {
        }
    }
}
