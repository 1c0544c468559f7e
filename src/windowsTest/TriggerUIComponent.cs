/*
 * Shows three trigger states of an IPhysicsRequest as colored labels. ConnectEvents must be called
 * first: it binds three events on the request by reflection, wrapping each private callback
 * through a Create method on a type whose name starts with EventShim, found among the loaded
 * assemblies. It keeps the returned handler objects so Dispose can remove the same ones. Callbacks
 * may arrive on any thread and are passed to the UI thread before recoloring, and Reset returns
 * all labels to their default colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using Agilent.Physics;

namespace windowsTest {
	public partial class TriggerUIComponent : UserControl {
		private IPhysicsRequest m_Request; 

		/// <summary>
		/// These hold the objects returned by the shims' Create, not the raw delegates, because
		/// removal must pass the same object that was added; each is null if no shim matched.
		/// </summary>
		private Object m_TriggerEventHandler;
		private Object m_WaitToArmTriggerEventHandler;
		private Object m_WaitForTriggerEventHandler;

		public TriggerUIComponent() {
			InitializeComponent();

		}

		/// <summary>
		/// Dispose unhooks the same three events from m_Request.
		/// </summary>
		public void ConnectEvents(IPhysicsRequest request) {
			m_Request = request;
			m_TriggerEventHandler = ConnectEvent("Triggered", "TriggeredCallback");
			m_WaitToArmTriggerEventHandler = ConnectEvent("WaitingToArmTrigger", "WaitToArmTriggerCallback");
			m_WaitForTriggerEventHandler = ConnectEvent("WaitForTrigger", "WaitForTriggerCallback");

		}

		public void Reset() {
			TriggeredLabel.BackColor = Control.DefaultBackColor;
			TriggeredLabel.ForeColor = Color.Black;
			WaitingToArmLabel.BackColor = Control.DefaultBackColor;
			WaitingToArmLabel.ForeColor = Color.Black;
			WaitingForTriggerLabel.BackColor = Control.DefaultBackColor;
			WaitingForTriggerLabel.ForeColor = Color.Black;
		}

		/// <summary>
		/// Looks for shims in the event handler type's namespace, and falls back to the request's
		/// namespace when none is found or when the event uses plain EventHandler. The private
		/// callback is bound as a delegate of the event's handler type, so its signature must fit
		/// that type. The first shim with a public Create taking that type is used: its result is
		/// added to the event and returned. Returns null if no shim has such a method.
		/// </summary>
		private Object ConnectEvent(string eventName, string handlerName) {
			EventInfo ei = m_Request.GetType().GetEvent(eventName);

			Type t = ei.EventHandlerType;
			//Get the Namespace to look for the shim class in
			List<Type> shimClasses;
			if (t == typeof(EventHandler)) {
			    shimClasses = GetShimClass(m_Request.GetType().Namespace);
			} else {
			    shimClasses = GetShimClass(t.Namespace);
			    if (shimClasses == null || shimClasses.Count == 0)
			        shimClasses = GetShimClass(m_Request.GetType().Namespace);
			}

			MethodInfo mi = this.GetType().GetMethod(handlerName, BindingFlags.Instance | BindingFlags.NonPublic);
			Delegate del = Delegate.CreateDelegate(t, this, mi);

			foreach (Type shim in shimClasses) {
			    MethodInfo m = shim.GetMethod("Create",
			        BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy,
			        null,
			        new Type[] { t }, null);
			    if (m == null)
			        continue;
			    // When Create is static, the target passed to Invoke is ignored.
			    Object o = m.Invoke(this, new Object[] { del });

			    ei.GetAddMethod().Invoke(m_Request, new Object[] { o });
			    return o;
			}

			return null;
		}

		private void DisconnectEvent(string eventName, Object handler) {
			EventInfo ei = m_Request.GetType().GetEvent(eventName);

			MethodInfo mi = ei.GetRemoveMethod();

			// Removes the object saved by ConnectEvents through the event's remove accessor.
			mi.Invoke(m_Request, new Object[] { handler });
		}

		/// <summary>
		/// Try to make the callbacks threadsafe by using Invoke/InvokeRequired
		/// </summary>
		private delegate void UIUpdateDelegate(Object sender, Object args);

		private void TriggeredCallback(Object sender, Object args) {

			// Invoke is synchronous, so the thread raising the event waits until the labels are
			// recolored.
			if (this.InvokeRequired) {
				this.Invoke(new UIUpdateDelegate(this.TriggeredCallback), new Object[] { sender, args });
				return;
			}
			TriggeredLabel.ForeColor = Color.White;
			TriggeredLabel.BackColor = Color.Green;
			
		}

		private void WaitToArmTriggerCallback(Object sender, Object args) {
			if (this.InvokeRequired) {
				this.Invoke(new UIUpdateDelegate(this.WaitToArmTriggerCallback), new Object[] { sender, args });
				return;
			}

			// Uses the first bool property that GetProperties returns on the arguments: true means
			// still waiting (yellow) and false means done (green). Arguments with no bool property
			// leave the label unchanged.
			PropertyInfo[] props = (args.GetType()).GetProperties();
			foreach (PropertyInfo prop in props) {
				if (prop.PropertyType != typeof(bool))
					continue;
				Boolean waiting = (Boolean)(prop.GetValue(args, null));
				if (waiting) {
					WaitingToArmLabel.ForeColor = Color.Black;
					WaitingToArmLabel.BackColor = Color.Yellow;
				} else {
					WaitingToArmLabel.ForeColor = Color.White;
					WaitingToArmLabel.BackColor = Color.Green;
				}
				break;
			}
		}

		private void WaitForTriggerCallback(Object sender, Object args) {
			if (this.InvokeRequired) {
				this.Invoke(new UIUpdateDelegate(this.WaitForTriggerCallback), new Object[] { sender, args });
				return;
			}
			PropertyInfo[] props = (args.GetType()).GetProperties();
			foreach (PropertyInfo prop in props) {
				if (prop.PropertyType != typeof(bool))
					continue;
				Boolean waiting = (Boolean)(prop.GetValue(args, null));
				if (waiting) {
					WaitingForTriggerLabel.ForeColor = Color.Black;
					WaitingForTriggerLabel.BackColor = Color.Yellow;
				} else {
					WaitingForTriggerLabel.ForeColor = Color.White;
					WaitingForTriggerLabel.BackColor = Color.Green;
				}
				break;
			}

		}

		/// <summary>
		/// Find the EventShim classes in the given namespace among the loaded assemblies
		/// </summary>
		/// <returns></returns>
		private List<Type> GetShimClass(string nameSpace) {
			// Scans every type of every loaded assembly, so a shim in an assembly that is not yet
			// loaded is not found; an empty list comes back when nothing matches.
			List<Type> shimClasses = new List<Type>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
			    foreach (Type t in a.GetTypes()) {
			        if (t.Namespace != null && t.Namespace.Equals(nameSpace) && t.Name.StartsWith("EventShim")) {
			            shimClasses.Add(t);

					}
				}
			}
			return shimClasses;
		}
	}
}
