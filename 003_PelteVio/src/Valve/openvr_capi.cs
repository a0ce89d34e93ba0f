/*
 * OpenVR C API structs: a context with one native interface pointer per VR subsystem, and a
 * key-value pointer pair.
 */
using System;
namespace Valve {
namespace VR {
    public struct COpenVRContext
    {
        /// <summary>
        /// Fields are IntPtr handles in declaration order, and the default sequential struct layout
        /// keeps that order when the struct is passed to native code.
        /// </summary>
        public IntPtr m_pVRSystem;
        public IntPtr m_pVRChaperone;
        public IntPtr m_pVRChaperoneSetup;
        public IntPtr m_pVRCompositor;
        public IntPtr m_pVROverlay;
        public IntPtr m_pVRRenderModels;
        public IntPtr m_pVRExtendedDisplay;
        public IntPtr m_pVRSettings;
        public IntPtr m_pVRApplications;
    };

    public struct AppOverrideKeys_t
    {
        /// <summary>
        /// Key and value are raw IntPtr values, not managed objects.
        /// </summary>
        public System.IntPtr pchKey;
        public System.IntPtr pchValue;
    };
}
}
