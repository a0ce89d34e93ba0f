/*
 * In the editor only, routes Console output to Unity's log. Unity runs _init at load through
 * RuntimeInitializeOnLoadMethod, _init installs an instance with Console.SetOut, and the string
 * Write and WriteLine overrides log each string with a fixed prefix.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SynoDor
{
    public class ConsoleWriter : TextWriter
    {
        public override Encoding Encoding
        {
            get { return Encoding.ASCII; }
        }

        public override void Write(string value)
        {
            Debug.Log("控制台:" + value);
        }

        public override void WriteLine(string value)
        {
            Debug.Log("控制台:" + value);
        }

        [RuntimeInitializeOnLoadMethod]
        private static void _init()
        {
            if (Application.isEditor)
            {
                Console.SetOut(new ConsoleWriter());
            }
        }
    }
}
