/*
 * Exception carrying the layout and content file strings together with the exception that caused
 * it. That cause is stored in its own property and not passed to the base constructor, so
 * InnerException is null and Message is the default.
 */
using System;

namespace UcClient
{
    class PanelLayoutCorruptException : Exception
    {
        internal string LayoutFile { get; private set; }

        internal string ContentFile { get; private set; }

        internal Exception OriginalException { get; private set; }

        internal PanelLayoutCorruptException(string layoutFile, string contentFile, Exception originalException)
        {
            LayoutFile = layoutFile;
            ContentFile = contentFile;
            OriginalException = originalException;
        }
    }
}
