using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Galnovik
{
    /// <summary>
    /// 오브젝트 풀
    /// T는 클래스만 허용하도록 설정
    /// Pop을 통해 객체를 생성하며 Push를 통해 객체를 해제
    /// 주의 : UnityObject계열의 변수는 Generic class에서 직접 사용 불가능(Destory함수 사용불가)
    /// </summary>
    public class ObjectPool<T> where T : class
    {
        public delegate T CreateFunc();
        public delegate T ReInitFunc(T obj);

        CreateFunc createFunc;
        ReInitFunc reinitFunc;
        Stack<T> objectStack;
        int defaultCount;

        /// <summary>
        /// Fills the pool up front with defaultCount objects from createFunc.
        /// </summary>
        public ObjectPool(int defaultCount, CreateFunc createFunc, ReInitFunc reinitFunc)
        {
            this.defaultCount = defaultCount;
            this.createFunc = createFunc;
            this.reinitFunc = reinitFunc;

            this.objectStack = new Stack<T>(this.defaultCount);
            this.allocateObjects(this.defaultCount);
        }

        /// <summary>
        /// defalutCount만큼 오브젝트 생성
        /// </summary>
        void allocateObjects(int count)
        {
            for (int i = 0; i < count; i++)
            {
                this.objectStack.Push(createFunc());
            }
        }

        /// <summary>
        /// Object가 Empty상태인 경우 defaultCount만큼 생성 후 Pop
        /// </summary>
        public T Pop()
        {
            // An empty pool refills by defaultCount at once. With defaultCount zero, Pop on an
            // empty pool throws from Stack.Pop.
            if (this.objectStack.Count <= 0)
            {
                this.allocateObjects(defaultCount);
            }

            return this.objectStack.Pop();
        }

        /// <summary>
        /// 사용한 Object Pool에 회수
        /// </summary>
        public void Push(T obj)
        {
            // reinitFunc runs before the object goes back on the stack. The object passed in is
            // what gets stored, not the return value.
            this.reinitFunc(obj);
            this.objectStack.Push(obj);
        }

        /// <summary>
        /// Pool 리셋
        /// </summary>
        public void Clear()
        {
            // Drops pooled objects without destroying them; the next Pop refills.
            this.objectStack.Clear();
        }

        /// <summary>
        /// 풀에 남은 객체 수
        /// </summary>
        public int Count
        {
            get
            {
                return this.objectStack.Count;
            }
        }
    }
}
