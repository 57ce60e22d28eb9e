/*
 * Event arguments that pass a caller-supplied list of objects, stored as given, to text event
 * handlers.
 */
using System;
using System.Collections.Generic;

namespace WebSockets.Common.Events
{
    public class TextEventArgs : System.EventArgs
    {
        public List<object> Data
        {
            get; set;
        }

        public TextEventArgs(List<object> data)
        {
            Data = data;
        }
    }
}
