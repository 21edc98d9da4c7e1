using System;

namespace UccAPI
{
    /// <summary>
    /// フック状態変更時の通知を代行するためのEventArgsです。
    /// </summary>
    class JabraHookEventArgs : EventArgs
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="productId">JabraBOXのプロダクトIDです。</param>
        /// <param name="hookOff">フックの状態(Hook off)です。</param>
        internal JabraHookEventArgs(int productId, bool hookOff)
        {
            // The product ID is stored as passed, with no range check.
            ProductId = productId;
            // True means hook off. Both setters are internal, so code in this assembly can change
            // the values after construction.
            HookOff = hookOff;
        }
        /// <summary>
        /// JabraBOXのプロダクトIDを取得します。
        /// </summary>
        internal int ProductId { get; set; }
        /// <summary>
        /// フックの状態を取得します。
        /// </summary>
        internal bool HookOff { get; set; }
    }
}
