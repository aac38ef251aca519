/*
 * Gives lazy, per-context access to the MyApplication, MyComputer, User and MyWebServices objects
 * through four static properties. Each property reads from its own ThreadSafeObjectProvider, which
 * creates the object on first access and caches it in ContextValue storage. Later reads in the
 * same context return the cached object rather than building a new one. MyWebServices carries the
 * helpers for creating and clearing web service client instances.
 */
namespace InfoPathAttachment.My
{
    using global::InfoPathAttachment;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.ApplicationServices;
    using Microsoft.VisualBasic.CompilerServices;
    using Microsoft.VisualBasic.Devices;
    using Microsoft.VisualBasic.MyServices.Internal;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [StandardModule, HideModuleName, GeneratedCode("MyTemplate", "8.0.0.0")]
    internal sealed class MyProject
    {
        /// <summary>
        /// The providers themselves are built once when the type initializes and are readonly. The
        /// objects they hand out are created only when a property is first read.
        /// </summary>
        private static readonly ThreadSafeObjectProvider<global::InfoPathAttachment.My.MyComputer> m_ComputerObjectProvider = new ThreadSafeObjectProvider<global::InfoPathAttachment.My.MyComputer>();
        private static readonly ThreadSafeObjectProvider<global::InfoPathAttachment.My.MyApplication> m_AppObjectProvider = new ThreadSafeObjectProvider<global::InfoPathAttachment.My.MyApplication>();
        private static readonly ThreadSafeObjectProvider<User> m_UserObjectProvider = new ThreadSafeObjectProvider<User>();
        private static readonly ThreadSafeObjectProvider<MyWebServices> m_MyWebServicesObjectProvider = new ThreadSafeObjectProvider<MyWebServices>();

        /// <summary>
        /// Reads in the same context return the same MyApplication object, because the provider
        /// caches it after the first call.
        /// </summary>
        [HelpKeyword("My.Application"), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::InfoPathAttachment.My.MyApplication Application
        {
            [DebuggerHidden]
            get => m_AppObjectProvider.GetInstance;
        }

        [System.ComponentModel.Design.HelpKeyword("My.Computer"), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::InfoPathAttachment.My.MyComputer Computer
        {
            [DebuggerHidden]
            get => m_ComputerObjectProvider.GetInstance;
        }

        [HelpKeyword("My.User"), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static User User
        {
            [DebuggerHidden]
            get => m_UserObjectProvider.GetInstance;
        }

        [System.ComponentModel.Design.HelpKeyword("My.WebServices"), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::InfoPathAttachment.My.MyProject.MyWebServices WebServices
        {
            [DebuggerHidden]
            get => m_MyWebServicesObjectProvider.GetInstance;
        }

        /// <summary>
        /// The attribute links this class to types derived from SoapHttpClientProtocol and names
        /// its create and dispose helpers by string, so those strings must match the method names
        /// below.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), Microsoft.VisualBasic.MyGroupCollection("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
        internal sealed class MyWebServices
        {
            [EditorBrowsable(EditorBrowsableState.Never), DebuggerHidden]
            public override bool Equals(object o) => 
                base.Equals(RuntimeHelpers.GetObjectValue(o));

            [DebuggerHidden, System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override int GetHashCode() => 
                base.GetHashCode();

            /// <summary>
            /// The `new` keyword hides object.GetType instead of overriding it. Only a call made
            /// through a MyWebServices-typed reference reaches this version.
            /// </summary>
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerHidden]
            internal new Type GetType() => 
                typeof(MyProject.MyWebServices);

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerHidden]
            public override string ToString() => 
                base.ToString();

            /// <summary>
            /// Given null, this builds a fresh T with its parameterless constructor. Given an
            /// existing instance, it returns that instance unchanged, so a client that already
            /// exists is reused.
            /// </summary>
            [DebuggerHidden]
            private static T Create__Instance__<T>(T instance) where T: new() => 
                ((object) instance) == null ? Activator.CreateInstance<T>() : instance;

            /// <summary>
            /// The ref parameter makes the reset clear the caller's own field. The next
            /// Create__Instance__ call on that field then builds a new instance.
            /// </summary>
            [DebuggerHidden]
            private void Dispose__Instance__<T>(ref T instance)
            {
                instance = default(T);
            }

            [EditorBrowsable(EditorBrowsableState.Never), DebuggerHidden]
            public MyWebServices()
            {
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), ComVisible(false)]
        internal sealed class ThreadSafeObjectProvider<T> where T: new()
        {
            /// <summary>
            /// ContextValue keeps its value apart for each context, so one context never receives
            /// an instance created in another.
            /// </summary>
            private readonly ContextValue<T> m_Context = new ContextValue<T>();

            [DebuggerHidden, EditorBrowsable(EditorBrowsableState.Never)]
            public ThreadSafeObjectProvider()
            {
            }

            internal T GetInstance
            {
                [DebuggerHidden]
                get
                {
                    // On the first read in a context the value is null, so an instance is created
                    // and stored. Every later read in that context finds it and skips creation.
                    T local = this.m_Context.Value;
                    if ((object) local == null)
                    {
                        local = Activator.CreateInstance<T>();
                        this.m_Context.Value = local;
                    }
                    return local;
                }
            }
        }
    }
}
