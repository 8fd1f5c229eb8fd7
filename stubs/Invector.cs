// Stand-in for the third-person controller asset (Invector.CharacterController): the input
// component, whose controller says whether the character stands on the ground.
namespace Invector.CharacterController
{
    public class vThirdPersonController
    {
        public bool isGrounded = true;
    }

    public class vThirdPersonInput : UnityEngine.MonoBehaviour
    {
        public vThirdPersonController cc = new vThirdPersonController();
    }
}
