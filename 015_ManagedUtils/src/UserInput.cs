/*
 * Blocks until a condition supplied by the caller holds or the user gives up, showing an OK/Cancel
 * message box each time the condition fails.
 */
using System;
using System.Windows.Forms;

namespace ManagedUtils
{
    public static class UserInput
    {
        public delegate Boolean UserDeterminedCustomCondition<T>(T param);

        public delegate Boolean UserDeterminedCustomCondition2<T,R>(T param, R param2);

        /// <summary>
        /// The condition is checked before any box appears, so if it already holds the method
        /// returns at once. OK checks it again; Cancel returns false. If the condition fails twice
        /// and then holds, the box shows twice and the result is true.
        /// </summary>
        public static Boolean WaitForUser<T>(String message, String caption, UserDeterminedCustomCondition<T> action, T data)
        {
            Boolean receivedOk = false;
            do
            {
                if (!action(data))
                {
                    DialogResult dr = MessageBox.Show(message, caption, MessageBoxButtons.OKCancel);
                    if (dr == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
                else
                {
                    receivedOk = true;
                }
            }
            while (!receivedOk);
            return true;
        }

        /// <summary>
        /// Runs the same loop for a condition that takes two arguments.
        /// </summary>
        public static Boolean WaitForUser<T,R>(String message, String caption, UserDeterminedCustomCondition2<T,R> action, T data1, R data2)
        {
            Boolean receivedOk = false;
            do
            {
                if (!action(data1, data2))
                {
                    DialogResult dr = MessageBox.Show(message, caption, MessageBoxButtons.OKCancel);
                    if (dr == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
                else
                {
                    receivedOk = true;
                }
            }
            while (!receivedOk);
            return true;
        }
    }
}
