// Stand-in for the Unity engine's AsyncOperation: the handle of a scene load; isDone turns true at
// the end of the frame in which the scene was switched. A coroutine may yield it.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
