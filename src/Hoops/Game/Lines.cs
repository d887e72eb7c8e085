/*
 * Builds and scrolls an endless track of sloped line segments, with cash and fruit pickups
 * scattered along it, and reuses every segment and pickup through three pools. Init clears the
 * track, lays a flat first segment as wide as this panel, then adds ten random segments.
 * LogicUpdate must run only after Init. Each frame it slides every transform in MovingList left,
 * returns segments and pickups that fell 1000 units behind to their pools, and adds ten more
 * segments once the track's end is less than 1000 units ahead. The three queues hold live objects
 * in the order they were laid down, so the oldest is always at the front.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hoops.Logic;
using Hoops.Data;

namespace Hoops.Game
{
    public class Lines : MonoBehaviour
    {
        public GameObject LinePrefab;
        /// <summary>
        /// Live segments, oldest at the front: LogicUpdate culls from the front, and CreateLine
        /// output is added at the back.
        /// </summary>
        public Queue<Line> LineList;
        public Galnovik.ObjectPool<Line> LinePool;

        public GameObject FruitPrefab;
        public GameObject CashPrefab;
        public Queue<FruitItem> FruitList;
        public Queue<CashItem> CashList;
        public Galnovik.ObjectPool<FruitItem> FruitPool;
        public Galnovik.ObjectPool<CashItem> CashPool;

        /// <summary>
        /// Transforms shifted left by LinesSpeed units per second in LogicUpdate. Cull and spawn
        /// distances are measured from this object's own local x, so they only advance if this
        /// transform moves, for example by being in this list.
        /// </summary>
        public List<Transform> MovingList;

        /// <summary>
        /// Right-hand end of the last segment laid, in this object's local space; the next segment
        /// starts here.
        /// </summary>
        public Vector2 LastPos = Vector2.zero;
        public float LinesSpeed = 200f;

        /// <summary>
        /// Current height step of the track, a random walk kept within min_iy..max_iy; each step is
        /// 40 units of vertical offset.
        /// </summary>
        protected int iy;

        protected int max_iy = 6;
        protected int min_iy = -6;

        private void Awake()
        {
            LineList = new Queue<Line>();
            // The 20 is passed to the pool with two delegates: the first makes a new inactive
            // segment under this transform, the second deactivates a segment and returns it.
            LinePool = new Galnovik.ObjectPool<Line>(20
                , delegate()
                {
                    GameObject go = Instantiate(LinePrefab, transform, false);
                    go.SetActive(false);
                    return (go.GetComponent<Line>());
                }
                , delegate(Line line)
                {
                    line.gameObject.SetActive(false);
                    return (line);
                }
            );

            FruitList = new Queue<FruitItem>();
            // Same pattern as the line pool, with 30 passed for fruit pickups.
            FruitPool = new Galnovik.ObjectPool<FruitItem>(30
                , delegate()
                {
                    GameObject go = Instantiate(FruitPrefab, transform, false);
                    go.SetActive(false);
                    return (go.GetComponent<FruitItem>());
                }
                , delegate(FruitItem f)
                {
                    f.gameObject.SetActive(false);
                    return (f);
                }
            );

            CashList = new Queue<CashItem>();
            CashPool = new Galnovik.ObjectPool<CashItem>(30
                , delegate()
                {
                    GameObject go = Instantiate(CashPrefab, transform, false);
                    go.SetActive(false);
                    return (go.GetComponent<CashItem>());
                }
                , delegate(CashItem c)
                {
                    c.gameObject.SetActive(false);
                    return (c);
                }
            );
        }

        public void LogicUpdate()
        {
            // Move
            foreach (Transform tf in MovingList)
            {
                Vector3 lpos = tf.localPosition;
                // Frame-rate independent: at 200 units per second and a 0.02 s frame, each
                // transform moves 4 units left.
                lpos.x -= (LinesSpeed * Time.deltaTime);
                tf.localPosition = lpos;
            }

            // Relies on LineList never being empty, since Queue.Peek throws on an empty queue;
            // Init always queues at least one segment.
            while (true)
            {
                Line line = LineList.Peek();
                // -localPosition.x is how far the track has scrolled. A segment is culled once its
                // center is more than 1000 units behind that point. Segments are queued left to
                // right, so the loop stops at the first one still in range.
                if ((-transform.localPosition.x) > (line.transform.localPosition.x + 1000f))
                {
                    DeleteLine(line);
                    LineList.Dequeue();
                }
                else
                {
                    break;
                }
            }

            // Pickups are enqueued in track order too, and go back to their pools by the same rule.
            while (CashList.Count > 0 && (-transform.localPosition.x) > (CashList.Peek().transform.localPosition.x + 1000f))
            {
                DeleteCash(CashList.Dequeue());
            }
            while (FruitList.Count > 0 && (-transform.localPosition.x) > (FruitList.Peek().transform.localPosition.x + 1000f))
            {
                DeleteFruit(FruitList.Dequeue());
            }

            // Keeps at least 1000 units of track ahead. With scroll at 1500 and LastPos.x at 2400,
            // 2500 > 2400, so ten more 200-unit segments extend the end to 4400.
            if ((-transform.localPosition.x + 1000f) > LastPos.x)
            {
                int cn = 10;
                while (cn-- > 0)
                {
                    Line line = CreateLine();
                    LineList.Enqueue(line);
                }
            }
        }

        // Cash
        private void CreateCash(Vector3 fromPos, Vector3 toPos)
        {
            // Roughly one segment in five gets a cash pickup.
            const float probability = 0.2f;
            if (Random.Range(0f, 1f) > probability) return;

            // Placed somewhere in the first 80% of the segment, then 80 to 119 units below it,
            // since the integer Random.Range excludes its upper bound.
            Vector3 pos = fromPos + (toPos - fromPos) * Random.Range(0f, 0.8f);

            CashItem c;
            // Keeps popping until it gets an item not already in CashList, so an item still on the
            // track is never placed a second time.
            do
            {
                c = CashPool.Pop();
            }
            while (CashList.Contains(c));

            GameObject cashGo = c.gameObject;
            cashGo.SetActive(true);
            int offset = Random.Range(80, 120);
            cashGo.transform.localPosition = pos + new Vector3(0f, -offset);
            cashGo.transform.localEulerAngles = Vector3.zero;

            CashList.Enqueue(c);
        }
        public void DeleteCash(CashItem cash)
        {
            CashPool.Push(cash);
        }

        // Fruit
        private void CreateFruits(Vector3 fromPos, Vector3 toPos)
        {
            const float probability = 0.3f;
            if (Random.Range(0f, 1f) > probability) return;

            // Fruit go in the first 20% of the segment, 80 to 119 units above it.
            Vector3 pos = fromPos + (toPos - fromPos) * Random.Range(0f, 0.2f);

            // Every fruit laid takes its sprite and score from the fruit the player currently has
            // selected.
            FruitData data = Model.Holder.FruitData.Get(Model.Holder.UserModel.FruitIndex);
            // One or two fruits, laid 90 units apart horizontally at the same height.
            int cnt = Random.Range(1, 3);
            int offset = Random.Range(80, 120);
            for (int loop = 0; loop < cnt; ++loop)
            {
                FruitItem fItem;
                // Same repeat-pop guard as for cash, so a fruit still on the track is not reused.
                do
                {
                    fItem = FruitPool.Pop();
                }
                while(FruitList.Contains(fItem));

                GameObject fruitGo = fItem.gameObject;
                fruitGo.SetActive(true);
                fruitGo.transform.localPosition = pos + new Vector3(90f * loop, offset);
                fruitGo.transform.localEulerAngles = Vector3.zero;
                fItem.Img.sprite = Resources.Load<Sprite>(data.ImgPath);
                fItem.ScoreValue = data.AddValue;

                FruitList.Enqueue(fItem);
            }
        }
        public void DeleteFruit(FruitItem fruit)
        {
            FruitPool.Push(fruit);
        }
        
        private Line CreateLine()
        {
            int lastIY = iy;
            // Steps by -3 to 3 and clamps to -6..6. dy below is (old - new) * 40, so a rising iy
            // moves the track down.
            iy = Mathf.Clamp(iy + Random.Range(-3, 4), min_iy, max_iy);

            int dx = 200 + Random.Range(0, 0);
            int dy = (lastIY - iy) * 40;

            // Slope in degrees for the segment's rotation. For iy going from 0 to 2, dy = -80 over
            // dx = 200, giving about -21.8 degrees.
            float angle = Mathf.Atan2(dy, dx) * 180f / Mathf.PI;
            Vector2 newPos = LastPos + new Vector2(dx, dy);

            Line line = LinePool.Pop();
            
            GameObject lineGo = line.gameObject;
            lineGo.SetActive(true);
            // A segment is centered between its two ends, and SetSize is given its horizontal and
            // vertical span.
            lineGo.transform.localPosition = (LastPos + newPos) / 2;
            lineGo.transform.localEulerAngles = new Vector3(0, 0, angle);

            line.SetSize(dx, dy);

            // Cash
            CreateCash(LastPos, newPos);
            // 과일
            CreateFruits(LastPos, newPos);

            // Advances the track end only after the pickups have been laid against the old and new
            // ends.
            LastPos = newPos;

            return (line);
        }
        private void DeleteLine(Line line)
        {
            LinePool.Push(line);
        }

        /// <summary>
        /// Must run before the first LogicUpdate. Puts the scroll back at zero and iy at 0, then
        /// returns every live segment and pickup to its pool before clearing the queues.
        /// </summary>
        public void Init()
        {
            transform.localPosition = Vector3.zero;
            iy = 0;

            foreach (Line line in LineList)
            {
                DeleteLine(line);
            }
            LineList.Clear();

            foreach (CashItem cash in CashList)
            {
                DeleteCash(cash);
            }
            CashList.Clear();

            foreach (FruitItem fruit in FruitList)
            {
                DeleteFruit(fruit);
            }
            FruitList.Clear();

            // The first segment is flat, as wide as this panel's RectTransform, and centered at
            // the origin; for a width of 1080 the track end starts at (540, 0).
            Line firstLine = LinePool.Pop();
            GameObject lineGo = firstLine.gameObject;
            lineGo.SetActive(true);
            lineGo.transform.localPosition = Vector3.zero;
            lineGo.transform.localEulerAngles = Vector3.zero;

            float width = (GetComponent<RectTransform>().rect.width);
            firstLine.SetSize(width, 0f);

            LastPos = new Vector2(width / 2f, 0f);

            LineList.Enqueue(firstLine);

            // Ten segments of 200 units put the end 2000 units past the first segment.
            int cn = 10;
            while (cn-- > 0)
            {
                Line line = CreateLine();
                LineList.Enqueue(line);
            }
        }
    }
}
