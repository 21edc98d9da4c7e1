namespace UccApiRegistryService
{
    partial class RegistryService
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
