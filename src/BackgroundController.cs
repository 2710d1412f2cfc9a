/*
 * Scrolls three background tiles down each frame at a speed set by PlayerController.globalSpeed (0
 * stops it and all coroutines, 1 gives 12, 2 gives 22) and wraps them from y -16 back to 16. After
 * BgSwitch sets canSwitch, Update starts BgChange, a timed cycle that raises one change flag after
 * another and drives snow particles and PlayerController.winter during the white phase. LateUpdate
 * starts the matching swap coroutine at the next wrap, which changes tile textures in a staggered
 * order. The last step sets canSwitch again, so the cycle repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    public float speed = 0.0f;
    private float moveBg;
    private Transform _tr;

    /// <summary>
    /// Ten textures are used in pairs of transition then theme: 1 then 2, 3 then 4, 5 then 6, 7
    /// then 8, and 9 then 0, which returns to the starting look.
    /// </summary>
    public Texture[] backgrounds;
    public GameObject snowParticlesObject;
    private ParticleSystem snowParticle;

    public Renderer _rend1;
    public Renderer _rend2;
    public Renderer _rend3;

    public PlayServicesController _gpg;

    private bool changeGreen;
    private bool changeYellow;
    private bool changeWhite;
    private bool changeExtraWhite;
    private bool changeSand;
    /// <summary>
    /// BgChange clears this on entry, so each true value starts exactly one cycle; only BgSwitch
    /// and the end of BgChange set it.
    /// </summary>
    private bool canSwitch;



    void Start()
    {
        canSwitch = false;

        PlayerController.winter = false;
        snowParticlesObject.SetActive(false);
        snowParticle = snowParticlesObject.GetComponent<ParticleSystem>();

        _tr = transform;
        _rend1.material.mainTexture = backgrounds[0];
        _rend2.material.mainTexture = backgrounds[0];
        _rend3.material.mainTexture = backgrounds[0];

        changeGreen = false;
        changeYellow = false;
        changeWhite = false;
        changeExtraWhite = false;
        changeSand = false;
    }



    private void Update()
    {

        if(canSwitch)
        {
            StartCoroutine(BgChange());
        }

        if (PlayerController.globalSpeed == 0)
        {
            speed = 0f;
            // This also stops a running BgChange, and since canSwitch was cleared when it began,
            // the cycle resumes only if BgSwitch is called again.
            StopAllCoroutines();
        }
        else if (PlayerController.globalSpeed == 1)
        {
            speed = 12f;
           
        }
        else if (PlayerController.globalSpeed == 2)
        {
            speed = 22f;
        }
    }


    void BgSwitch()
    {
        canSwitch = true;
    }


    void LateUpdate()
    {
        // At speed 12 and 60 frames per second this moves about 0.2 units per frame.
        moveBg = speed * Time.deltaTime;

        _tr.Translate(Vector3.down * moveBg);

        // Pending theme swaps start only at this wrap point, when the tile jumps back to the top.
        if (_tr.position.y <= -16)
        {
            if(changeGreen)
            {
                StartCoroutine(ChangeGreenCor());
            }

            if(changeYellow)
            {
                StartCoroutine(ChangeYellowCor());
            }

            if(changeWhite)
            {
                StartCoroutine(ChangeWhiteCor());
            }

            if(changeExtraWhite)
            {
                StartCoroutine(ChangeExtraWhiteCor());
            }

            if(changeSand)
            {
                StartCoroutine(ChangeSandCor());
            }

            // Only y is reset, giving a 32-unit loop between -16 and 16; x and z are kept.
            _tr.position = new Vector3(_tr.position.x, 16f, _tr.position.z);
        } 
    }

    /// <summary>
    /// One cycle lasts 269 seconds: green after 45, yellow after 65 more, white plus the
    /// achievement call after 65 more, snow at 16 per second after 2, extra white and 32 per second
    /// after 45, winter on after 3, then the snow tapers from 16 to 8 to 0 over the last 44 seconds
    /// before sand and winter off.
    /// </summary>
    IEnumerator BgChange()
    {
        canSwitch = false;
        yield return new WaitForSeconds(45f);

        changeGreen = true;
        yield return new WaitForSeconds(65f);

        changeYellow = true;
        yield return new WaitForSeconds(65f);

        changeWhite = true;
        _gpg.AchievmentTen();
        yield return new WaitForSeconds(2f);


        snowParticlesObject.SetActive(true);
        // The emission module writes through to the particle system, so changing rateOverTime on
        // this local copy changes the live emission.
        var emission = snowParticle.emission;
        emission.rateOverTime = 16f;
        yield return new WaitForSeconds(45f);


        changeExtraWhite = true;
        emission.rateOverTime = 32f;
        yield return new WaitForSeconds(3f);

        PlayerController.winter = true;

        yield return new WaitForSeconds(35f);
        emission.rateOverTime = 16f;
        yield return new WaitForSeconds(2f);

        emission.rateOverTime = 8f;
        yield return new WaitForSeconds(2f);

        emission.rateOverTime = 0f;
        yield return new WaitForSeconds(5f);
        snowParticlesObject.SetActive(false);

        changeSand = true;

        PlayerController.winter = false;

        canSwitch = true;
    }


    /// <summary>
    /// Clears its flag first so LateUpdate doesn't start it again at later wraps. Tile 1 shows the
    /// transition texture, tile 2 the theme 0.5 s later, and tiles 1 and 3 the theme 2 s after
    /// that; any speed other than exactly 12 halves both waits, so at 22 the first wait covers 5.5
    /// units against 6 at 12.
    /// </summary>
    IEnumerator ChangeGreenCor()
    {
        changeGreen = false;

        _rend1.material.mainTexture = backgrounds[1];

        if (speed == 12f)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);
        }
            

        _rend2.material.mainTexture = backgrounds[2];

        if (speed == 12f)
        {
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }
          

        _rend1.material.mainTexture = backgrounds[2];
        _rend3.material.mainTexture = backgrounds[2];
    }


    /// <summary>
    /// Same staggered swap as ChangeGreenCor, using textures 3 then 4.
    /// </summary>
    IEnumerator ChangeYellowCor()
    {
        changeYellow = false;

        _rend1.material.mainTexture = backgrounds[3];

        if (speed == 12f)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);
        }


        _rend2.material.mainTexture = backgrounds[4];

        if (speed == 12f)
        {
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }


        _rend1.material.mainTexture = backgrounds[4];
        _rend3.material.mainTexture = backgrounds[4];
    }


    /// <summary>
    /// Same staggered swap, using textures 5 then 6.
    /// </summary>
    IEnumerator ChangeWhiteCor()
    {
        changeWhite = false;

        _rend1.material.mainTexture = backgrounds[5];
        if (speed == 12f)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);
        }


        _rend2.material.mainTexture = backgrounds[6];
        if (speed == 12f)
        {
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }


        _rend1.material.mainTexture = backgrounds[6];
        _rend3.material.mainTexture = backgrounds[6];
    }


    /// <summary>
    /// Same staggered swap, using textures 7 then 8.
    /// </summary>
    IEnumerator ChangeExtraWhiteCor()
    {
        changeExtraWhite = false;

        _rend1.material.mainTexture = backgrounds[7];
        if (speed == 12f)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);
        }


        _rend2.material.mainTexture = backgrounds[8];
        if (speed == 12f)
        {
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }


        _rend1.material.mainTexture = backgrounds[8];
        _rend3.material.mainTexture = backgrounds[8];
    }

    /// <summary>
    /// Same staggered swap, using texture 9 and then texture 0, the one Start applies, which closes
    /// the loop.
    /// </summary>
    IEnumerator ChangeSandCor()
    {
        changeSand = false;

        _rend1.material.mainTexture = backgrounds[9];

        if (speed == 12f)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);
        }


        _rend2.material.mainTexture = backgrounds[0];

        if (speed == 12f)
        {
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }


        _rend1.material.mainTexture = backgrounds[0];
        _rend3.material.mainTexture = backgrounds[0];
    }

}
