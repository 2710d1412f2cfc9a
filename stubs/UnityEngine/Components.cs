// Stand-in for Unity's engine (not Unity's code): the built-in components the scripts use. No
// physics, sound or rendering runs; each keeps the values set on it, so a host or test can read them.
namespace UnityEngine {

    /// <summary>
    /// Its position is the transform's x and y. No gravity, joints or contact detection run:
    /// the host delivers contacts.
    /// </summary>
    public class Rigidbody2D : Component {

        public bool isKinematic;

        public Vector2 position {
            get => new Vector2(transform.position.x, transform.position.y);
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 position) {
            this.position = position;
        }
    }

    public class TargetJoint2D : Component {
        public Vector2 target;
    }

    public class Collider2D : Component {
    }

    public class Collision2D {
        public GameObject gameObject { get; internal set; }
    }

    public class Animator : Component {

        /// <summary>
        /// The state last played, as its hash.
        /// </summary>
        public int playing { get; private set; }

        public static int StringToHash(string name) => name.GetHashCode();

        public void Play(int stateNameHash) {
            playing = stateNameHash;
        }
    }

    public class AudioSource : Component {

        public float volume = 1f;
        public bool isPlaying;

        /// <summary>
        /// The clip PlayOneShot played last.
        /// </summary>
        public AudioClip lastOneShot;

        public void Play() {
            isPlaying = true;
        }

        public void Pause() {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) {
            lastOneShot = clip;
        }
    }

    public class ParticleSystem : Component {

        private float _rate;

        public EmissionModule emission => new EmissionModule { _system = this };

        /// <summary>
        /// A copy that writes through to its particle system.
        /// </summary>
        public struct EmissionModule {
            internal ParticleSystem _system;

            public float rateOverTime {
                get => _system._rate;
                set => _system._rate = value;
            }
        }
    }

    public class Renderer : Component {
        public Material material = new Material();
    }

    public class Material : Object {
        public Texture mainTexture;
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
    }

    /// <summary>
    /// Blank placeholders for the game's art and sound: a name only.
    /// </summary>
    public class Sprite : Object {
    }

    public class Texture : Object {
    }

    public class AudioClip : Object {
    }
}
