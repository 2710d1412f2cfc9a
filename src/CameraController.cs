using UnityEngine;

public class CameraController : MonoBehaviour
{

    private Animator _animator;



    // Start is called before the first frame update
    void Start()
    {
        _animator = GetComponent<Animator>();
        _animator.Play(Animator.StringToHash("cameranorm"));
    }


    /// <summary>
    /// Called by name through SendMessage, so renaming this breaks the shake without a compile
    /// error.
    /// </summary>
    public void Shake()
    {
        _animator.Play(Animator.StringToHash("camerashake"));
    }
}
