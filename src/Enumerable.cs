/*
 * Provides Chace, which wraps a sequence so that its source is pulled at most once. All
 * enumerators of the wrapper read from one shared list. Only an enumerator that reaches past the
 * cached end advances the shared source enumerator and appends to the list. The Iterator delegate
 * declared here is the push-style sequence that the stream extensions use.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zenvatro.Extension
{
    /*ユーティリティメソッド*/
    public static class Enumerable
    {
        public static IEnumerable<T> Chace<T>(this IEnumerable<T> source)
        {
            return new ChaceEnamerable<T>(source);
        }


        class ChaceEnamerable<T> : IEnumerable<T>// キャッシュを取る列挙子クラス
        {
            IEnumerable<T> source;
            /// <summary>
            /// Shared source enumerator, created on the first GetEnumerator call and disposed once
            /// it reports no more elements.
            /// </summary>
            IEnumerator<T> s;
            List<T> chace = new List<T>();
            bool enumerating = true;
            /// <summary>
            /// Index of the last cached element, or -1 while nothing has been read.
            /// </summary>
            int evaluated = -1;
            public ChaceEnamerable(IEnumerable<T> source)
            {
                this.source = source;
            }
            #region IEnumerable<T> メンバ
            public IEnumerator<T> GetEnumerator()
            {
                if (s == null)
                {
                    s = source.GetEnumerator();
                }
                return new ChaceEnamerator(this);
            }
            #endregion

            #region IEnumerable メンバ
            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
            #endregion
            class ChaceEnamerator : IEnumerator<T>
            {
                ChaceEnamerable<T> parent;
                int count = -1;
                public ChaceEnamerator(ChaceEnamerable<T> parent)
                {
                    this.parent = parent;
                    count = -1;
                }

                public T Current
                {
                    get { return parent.chace[count]; }
                }

                public void Dispose()
                {
                }

                object IEnumerator.Current
                {
                    get { return parent.chace[count]; }
                }

                /// <summary>
                /// Example: enumerator A has read three items, so evaluated is 2. Enumerator B then
                /// answers counts 0 to 2 from the cache, and at count 3 it pulls a fourth item from
                /// the source. After the source ends, enumerating stays false and every later call
                /// returns false.
                /// </summary>
                public bool MoveNext()
                {
                    count++;
                    if (parent.evaluated < count)
                    {
                        if (parent.enumerating)
                        {
                            if (parent.s.MoveNext())
                            {
                                parent.chace.Add(parent.s.Current);
                                parent.evaluated = count;
                                return true;
                            }
                            else
                            {
                                parent.enumerating = false;
                                parent.s.Dispose();
                            }
                        }
                        return false;
                    }
                    return true;
                }

                /// <summary>
                /// Rewinds only this enumerator; the cache and the shared source position are kept.
                /// </summary>
                public void Reset()
                {
                    count = -1;
                }
            }
        }

      
    }
    /// <summary>
    /// Represents a sequence as a function that calls the given action once per element, in order.
    /// </summary>
    public delegate void Iterator<T>(Action<T> action);
}
