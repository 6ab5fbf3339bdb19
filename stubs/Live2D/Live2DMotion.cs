// Stand-in for live2d.Live2DMotion and live2d.MotionQueueManager (Live2D Cubism 2 SDK): motions that animate nothing, so each one is finished as soon as it starts.
namespace live2d
{
    public class Live2DMotion
    {
        private Live2DMotion() { }

        public static Live2DMotion loadMotion(byte[] buf) { return new Live2DMotion(); }
    }

    public class MotionQueueManager
    {
        public int startMotion(Live2DMotion motion, bool autoDelete) { return 0; }

        public bool isFinished() { return true; }

        public bool updateParam(Live2DModelUnity model) { return false; }
    }
}
