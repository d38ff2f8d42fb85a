// Stand-in for the post-processing stack (a renderer effect): the profile's data only, nothing is drawn.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }

    public class PostProcessingProfile
    {
        public ChromaticAberrationModel chromaticAberration = new ChromaticAberrationModel();
    }

    public class PostProcessingModel
    {
        public bool enabled;
    }

    public class ChromaticAberrationModel : PostProcessingModel { }
}
