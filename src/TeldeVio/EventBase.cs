/*
 * A typed event hub in which each integer event id maps to one multicast delegate, and the Add,
 * Remove and BroadCast overloads for zero to five arguments combine, strip and invoke it. Each
 * event id is bound to a single CallBack type while it has listeners, and using another type for
 * that id throws. The key is created on the first Add and removed once the last listener is gone,
 * so broadcasting an event with no listeners does nothing.
 */
using System;
using System.Collections.Generic;

namespace TeldeVio
{
    public class EventBase
    {
        /// <summary>
        /// One delegate type per arity. The generic ones differ per type argument, so
        /// CallBack&lt;int&gt; and CallBack&lt;long&gt; count as different types.
        /// </summary>
        public delegate void CallBack();
        public delegate void CallBack<T>(T arg);
        public delegate void CallBack<T, X>(T arg1, X arg2);
        public delegate void CallBack<T, X, Y>(T arg1, X arg2, Y arg3);
        public delegate void CallBack<T, X, Y, Z>(T arg1, X arg2, Y arg3, Z arg4);
        public delegate void CallBack<T, X, Y, Z, W>(T arg1, X arg2, Y arg3, Z arg4,W arg5);

        /// <summary>
        /// Maps an event id to the combined delegate of its listeners; a missing key means the
        /// event has no listeners.
        /// </summary>
        protected Dictionary<int, Delegate> m_EventTable = new Dictionary<int, Delegate>();


        /// <summary>
        /// Swaps in a new table instead of clearing the old one, so a broadcast already running
        /// keeps invoking the delegate it read.
        /// </summary>
        public void RemoveAllListener()
        {
            m_EventTable = new Dictionary<int, Delegate>();
        }

        /// <summary>
        /// Creates the key with null first so the Combine in Add can index it. An existing non-null
        /// delegate of another type, for example a CallBack&lt;bool&gt; against a new
        /// CallBack&lt;int&gt;, throws before anything changes.
        /// </summary>
        private void OnListenerAdding(int eventType, Delegate callback)
        {
            //如果事件中心没有此事件->添加
            if (!m_EventTable.ContainsKey(eventType))
            {
                m_EventTable.Add(eventType, null);
            }
            //取出对应事件的委托集合然后检查要添加的和事件简直委托集合中的委托类型是否一样（方法参数，返回值不一样）
            Delegate d = m_EventTable[eventType];
            if (d != null && d.GetType() != callback.GetType())
            {
                throw new Exception("尝试添加事件失败");
            }
        }

        /// <summary>
        /// Throws when the event id is unknown, has no listeners, or holds another delegate type. A
        /// callback of the right type that was never added passes the checks, and Delegate.Remove
        /// then leaves the list unchanged.
        /// </summary>
        private void OnListenerRemoving(int eventType, Delegate callback)
        {
            //如果本身有次事件
            if (m_EventTable.ContainsKey(eventType))
            {
                Delegate d = m_EventTable[eventType];
                if (d != null)
                {
                    if (d.GetType() != callback.GetType())
                    {
                        throw new Exception("移除失败，对应事件不同");
                    }
                }
                else
                {
                    throw new Exception("移除失败，对应事件为空");
                }
            }
            else
            {
                throw new Exception("移除失败，事件码为空");
            }
        }

        /// <summary>
        /// Dropping the emptied key makes a later BroadCast return quietly instead of throwing on a
        /// null entry.
        /// </summary>
        private void OnListenerRemoved(int eventType)
        {
            //删除之后，如果该事件下没有监听者就移除事件
            if (m_EventTable[eventType] == null)
            {
                m_EventTable.Remove(eventType);
            }
        }

        public void Add(int eventType, CallBack callback)
        {
            OnListenerAdding(eventType, callback);
            // Combine appends, so listeners run in the order they were added, and the same
            // callback added twice runs twice per broadcast.
            m_EventTable[eventType] = (CallBack)Delegate.Combine((CallBack)m_EventTable[eventType], callback);
        }

        public void Remove(int eventType, CallBack callback)
        {
            OnListenerRemoving(eventType, callback);
            // Delegate.Remove takes out only the last occurrence, so one of two identical
            // registrations stays.
            m_EventTable[eventType] = (CallBack)Delegate.Remove((CallBack)m_EventTable[eventType], callback);
            OnListenerRemoved(eventType);
        }

        /// <summary>
        /// With no key, nothing happens; a key holding another delegate type throws. An exception
        /// from a listener reaches the caller and skips the listeners after it, because a multicast
        /// delegate stops at the first exception.
        /// </summary>
        public void BroadCast(int eventType)
        {
            //如果m_EventTable中存在这个值,就将值返回给d
            Delegate d;
            if (m_EventTable.TryGetValue(eventType, out d))
            {
                CallBack callback = d as CallBack;
                if (callback != null)
                {
                    // Delegates are immutable, so an Add or Remove made inside a listener affects
                    // only later broadcasts, not this invocation list.
                    callback();
                }
                else
                {
                    throw new Exception("广播事件错误，对应事件为空");
                }
            }
        }


        public void Add<T>(int eventType, CallBack<T> callback)
        {
            OnListenerAdding(eventType, callback);
            m_EventTable[eventType] = (CallBack<T>)Delegate.Combine((CallBack<T>)m_EventTable[eventType], callback);
        }

        public void Remove<T>(int eventType, CallBack<T> callback)
        {
            OnListenerRemoving(eventType, callback);
            m_EventTable[eventType] = (CallBack<T>)Delegate.Remove((CallBack<T>)m_EventTable[eventType], callback);
            OnListenerRemoved(eventType);
        }

        /// <summary>
        /// T must equal the registered type exactly. CallBack&lt;T&gt; has no variance, so
        /// BroadCast&lt;object&gt; on a CallBack&lt;string&gt; event fails the as-cast and throws.
        /// </summary>
        public void BroadCast<T>(int eventType,T arg)
        {
            Delegate d;
            if (m_EventTable.TryGetValue(eventType, out d))
            {
                CallBack<T> callback = d as CallBack<T>;
                if (callback != null)
                {
                    callback(arg);
                }
                else
                {
                    throw new Exception("广播事件错误，对应事件为空");
                }
            }
        }


        public void Add<T,X >(int eventType, CallBack<T,X > callback)
        {
            OnListenerAdding(eventType, callback);
            m_EventTable[eventType] = (CallBack<T, X>)Delegate.Combine((CallBack<T, X>)m_EventTable[eventType], callback);
        }

        public void Remove<T,X >(int eventType, CallBack<T,X > callback)
        {
            OnListenerRemoving(eventType, callback);
            m_EventTable[eventType] = (CallBack<T, X>)Delegate.Remove((CallBack<T, X>)m_EventTable[eventType], callback);
            OnListenerRemoved(eventType);
        }

        /// <summary>
        /// The argument types and their order must match the Add call; for example, &lt;int,
        /// string&gt; does not match &lt;string, int&gt;.
        /// </summary>
        public void BroadCast<T,X >(int eventType,T arg1,X arg2)
        {
            Delegate d;
            if (m_EventTable.TryGetValue(eventType, out d))
            {
                CallBack<T, X> callback = d as CallBack<T, X>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception("广播事件错误，对应事件为空");
                }
            }
        }


        public void Add<T,X,Y >(int eventType, CallBack<T,X ,Y> callback)
        {
            OnListenerAdding(eventType, callback);
            m_EventTable[eventType] = (CallBack<T, X, Y>)Delegate.Combine((CallBack<T, X, Y>)m_EventTable[eventType], callback);
        }

        public void Remove<T,X ,Y>(int eventType, CallBack<T,X ,Y> callback)
        {
            OnListenerRemoving(eventType, callback);
            m_EventTable[eventType] = (CallBack<T, X, Y>)Delegate.Remove((CallBack<T, X, Y>)m_EventTable[eventType], callback);
            OnListenerRemoved(eventType);
        }

        public void BroadCast<T,X ,Y>(int eventType,T arg1,X arg2,Y arg3)
        {
            Delegate d;
            if (m_EventTable.TryGetValue(eventType, out d))
            {
                CallBack<T, X, Y> callback = d as CallBack<T, X, Y>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3);
                }
                else
                {
                    throw new Exception("广播事件错误，对应事件为空");
                }
            }
        }


        public void Add<T,X,Y,Z >(int eventType, CallBack<T,X ,Y,Z > callback)
        {
            OnListenerAdding(eventType, callback);
            m_EventTable[eventType] = (CallBack<T, X, Y, Z>)Delegate.Combine((CallBack<T, X, Y, Z>)m_EventTable[eventType], callback);
        }

        public void Remove<T,X ,Y,Z>(int eventType, CallBack<T,X ,Y,Z> callback)
        {
            OnListenerRemoving(eventType, callback);
            m_EventTable[eventType] = (CallBack<T, X, Y, Z>)Delegate.Remove((CallBack<T, X, Y, Z>)m_EventTable[eventType], callback);
            OnListenerRemoved(eventType);
        }

        public void BroadCast<T,X,Y ,Z>(int eventType,T arg1,X arg2,Y arg3,Z arg4)
        {
            Delegate d;
            if (m_EventTable.TryGetValue(eventType, out d))
            {
                CallBack<T,X ,Y,Z> callback = d as CallBack<T,X ,Y,Z>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4);
                }
                else
                {
                    throw new Exception("广播事件错误，对应事件为空");
                }
            }
        }

        public void Add<T, X, Y, Z,W>(int eventType, CallBack<T, X, Y, Z, W> callback)
        {
            OnListenerAdding(eventType, callback);
            m_EventTable[eventType] = (CallBack<T, X, Y, Z, W>)Delegate.Combine((CallBack<T, X, Y, Z, W>)m_EventTable[eventType], callback);
        }

        public void Remove<T, X, Y, Z, W>(int eventType, CallBack<T, X, Y, Z, W> callback)
        {
            OnListenerRemoving(eventType, callback);
            m_EventTable[eventType] = (CallBack<T, X, Y, Z, W>)Delegate.Remove((CallBack<T, X, Y, Z, W>)m_EventTable[eventType], callback);
            OnListenerRemoved(eventType);
        }

        public void BroadCast<T, X, Y, Z, W>(int eventType, T arg1, X arg2, Y arg3, Z arg4,W arg5)
        {
            Delegate d;
            if (m_EventTable.TryGetValue(eventType, out d))
            {
                CallBack<T, X, Y, Z, W> callback = d as CallBack<T, X, Y, Z, W>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4, arg5);
                }
                else
                {
                    throw new Exception("广播事件错误，对应事件为空");
                }
            }
        }


    }//EventBase
}//TeldeVio
