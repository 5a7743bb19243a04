using System;
using System.Windows.Media;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Sent by UCLisereEffects: apply (or, with ApplyParameters false, withdraw) the border of the
    /// selected frame on the frames of type TargetFrame of its page or of the whole album.
    /// </summary>
    public class ApplyLisereEventArgs : EventArgs
    {
        public enum ContainerType
        {
            PAGE,
            ALBUM,
            // Names used by the editor pages.
            Album = ALBUM,
            Book = ALBUM,
            CurrentAlbum = ALBUM
        }

        public enum FrameType
        {
            UNDEF,
            TEXT,
            PICTURE,
            // Names used by the editor pages.
            Text = TEXT,
            Texte = TEXT,
            TextFrame = TEXT,
            Image = PICTURE,
            ImageFrame = PICTURE
        }

        public ContainerType TargetContainer { get; private set; }
        public FrameType TargetFrame { get; private set; }
        public bool ApplyParameters { get; private set; }
        public double EpaisseurLisere { get; private set; }
        public Color CouleurLisere { get; private set; }

        /// <summary>
        /// Apply this border.
        /// </summary>
        public ApplyLisereEventArgs(ContainerType targetContainer, FrameType targetFrame, double epaisseurLisere, Color couleurLisere)
        {
            TargetContainer = targetContainer;
            TargetFrame = targetFrame;
            ApplyParameters = true;
            EpaisseurLisere = epaisseurLisere;
            CouleurLisere = couleurLisere;
        }

        /// <summary>
        /// Without border values: applyParameters false gives the frames back their saved border.
        /// </summary>
        public ApplyLisereEventArgs(ContainerType targetContainer, FrameType targetFrame, bool applyParameters)
        {
            TargetContainer = targetContainer;
            TargetFrame = targetFrame;
            ApplyParameters = applyParameters;
        }
    }
}
