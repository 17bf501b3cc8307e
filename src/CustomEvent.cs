using System.Collections.Generic;

namespace Perversy
{
    public class CustomEvent
    {
        /// <summary>
        /// Carries one command: its name, the project name and its items.
        /// </summary>
        public delegate void CustomEventHandler(List<string> s);
    }
}
