// Stand-in for the host product's window description (Automation.Core.TaskModel.WindowModel).
using System;
using System.Drawing;

namespace Automation.Core.TaskModel.WindowModel
{
    public struct WindowStructure
    {
        public string Title;
        public string ApplicationPath;
        public IntPtr Handle;
        public Point Location;
        public string WindowClass;
        public Size WindowSize;
        public string WindowState;
    }
}
