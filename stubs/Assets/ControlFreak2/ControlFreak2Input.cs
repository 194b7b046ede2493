// Stand-in for the Control Freak 2 input bridge of the Opsive controller: a PlayerInput switched on and off; reads nothing.
namespace Opsive.ThirdPersonController.Input
{
    public class ControlFreak2Input : PlayerInput
    {
    }
}
