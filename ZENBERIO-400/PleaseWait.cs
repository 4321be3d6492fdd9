/*
 * Sets the wait cursor on a control's window while a handler exists and clears it when the handler
 * is disposed. A static counter shared by all handlers keeps the wait cursor during nested use. It
 * stays until the count falls to one and that last handler is disposed. Both cursor changes run on
 * the UI thread through the dispatcher.
 */
using System;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;

namespace OBSATIA
{
    public static class PleaseWait
    {
        public static PleaseWaitCursorHandler GetPleaseWaitCursor(this UserControl uc) {
            return new PleaseWaitCursorHandler(uc);
        }
    }
    public class PleaseWaitCursorHandler : IDisposable
    {
        static int counter = 0;

        Window wind;
        UserControl uc;
        public PleaseWaitCursorHandler(UserControl uc) {
            counter++;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.uc = uc;
                wind = Window.GetWindow(uc);
                if (wind != null) {
                    wind.Cursor = Cursors.Wait;
                }
            }));
        }

        public void Dispose() {
            if(counter <= 1)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // The window is looked up again because the constructor may have found none,
                    // for example before the control was attached to a window.
                    if(wind == null)
                        wind = Window.GetWindow(uc);

                    if(wind != null)
                    {
                        wind.Cursor = null;
                    }
                    counter = 0;
                }));
            } else {
                counter--;
            }

        }
    }
}
