/*
 * Extends the docking manager so that floating panels open in snapping float forms and a failed
 * layout restore leaves a flag behind. SaveLayoutCore and RestoreLayoutCore take either a Stream
 * or some other object, whose ToString() is then used as a file path, and always use the
 * "DockManager" name. RestoreLayoutCore clears PanelLayoutCorrupt first. If deserialization
 * throws, it sets the flag and rethrows, so a caller that catches the exception can read the flag
 * to decide how to recover.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Serializing;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;

namespace UcClient
{
    public class MyDockManager : DockManager
    {
        /// <summary>
        /// True only after the latest RestoreLayoutCore call that had a Form threw. A restore
        /// skipped for lack of a Form leaves the previous value.
        /// </summary>
        public bool PanelLayoutCorrupt = false;

        // note: types and comments reflect the constructors implemented by the standard "DevExpress.XtraBars.Docking.DockManager" class

        public MyDockManager() : base() { }
        public MyDockManager(IContainer container) : base(container) { }
        public MyDockManager(ContainerControl form) : base(form) { }

        /// <summary>
        /// Copies the host form's right-to-left setting onto each new floating window.
        /// </summary>
        protected override FloatForm CreateFloatForm() // Creates an MyFloatForm instance
        {
            MyFloatForm resultFloatForm = new MyFloatForm() { RightToLeft = WindowsFormsSettings.GetRightToLeft(Form) };
            return resultFloatForm;
        }
        protected override bool SaveLayoutCore(XtraSerializer serializer, 
            object path)
        {
            Stream stream = path as Stream;
            // A path that is not a Stream, such as a string, becomes a file name through
            // ToString(). A null path throws here.
            return stream == null ? serializer.SerializeObject(this, path.ToString(), "DockManager")
                : serializer.SerializeObject(this, stream, "DockManager");
        }

        protected override void RestoreLayoutCore(XtraSerializer serializer, object path)
        {
            if (Form == null) return;
            PanelLayoutCorrupt = false;
            try
            {
                Stream stream = path as Stream;
                if (stream != null)
                    serializer.DeserializeObject(this, stream, "DockManager");
                else
                    serializer.DeserializeObject(this, path.ToString(), "DockManager");
                PanelLayoutCorrupt = false;
            }
            catch (Exception)
            {
                // Set before rethrowing, so the flag is already true when the caller's catch block
                // runs.
                PanelLayoutCorrupt = true;
                throw;
            }
        }
    }

    public class MyFloatForm : FloatForm
    {
        #region Behaviors

        readonly BehaviorManager behaviorManager;

        #endregion

        readonly IContainer components;

        public MyFloatForm() : base()
        {
            // Any exception during setup is swallowed, so the float form is still created, only
            // without window snapping.
            try
            {
                components = new Container();
                var snapOptions1 = new SnapOptions
                {
                    SnapOnMoving = DefaultBoolean.True,
                    SnapOnResizing = DefaultBoolean.True,
                    SnapToGrid = DefaultBoolean.False,
                    SnapToScreen = DefaultBoolean.True,
                    SnapToSnapForms = DefaultBoolean.True,
                    SnapThreshold = 10
                };
                // The behavior manager is created inside components, so disposing components in
                // OnDispose releases it as well.
                this.behaviorManager = new BehaviorManager(this.components);
                ((ISupportInitialize)(this.behaviorManager)).BeginInit();
                this.behaviorManager.SetBehaviors(this, new DevExpress.Utils.Behaviors.Behavior[]
                {
                    DevExpress.Utils.Behaviors.Common.SnapWindowBehavior.Create(typeof(DevExpress.Utils.BehaviorSource.SnapWindowBehaviorSourceForForm),
                    snapOptions1)
                });
                ((ISupportInitialize)(this.behaviorManager)).EndInit();
            }
            catch (Exception)
            {
            }
        }
        protected override void OnDispose() // Disposing of the IContainer instance
        { 
            components.Dispose();
            base.OnDispose();
        }
    }
}
