/*
 * Thin generic wrapper over one LiteDB database and a single named collection. Each helper owns
 * its LiteDatabase, so disposing the helper closes the file; callers are expected to use it in a
 * using block. Every access to Doc asks the database for the collection again, with ObjectId
 * auto-ids.
 */
using System;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace System
{
    public class LiteDBHelper<T> : IDisposable
    {
        public LiteDatabase DB { get; set; }

        public string DocName { get; set; }

        /// <summary>
        /// Not cached: each use calls GetCollection, and documents without an id get an ObjectId.
        /// </summary>
        public ILiteCollection<T> Doc { get { return DB.GetCollection<T>(DocName, BsonAutoId.ObjectId); } }

        public LiteRepository Rep
        {
            get
            {
                // Each read builds a new LiteRepository over the same database.
                return new LiteRepository(DB);
            }
        }

        /// <summary>
        /// 返回队列记录数
        /// </summary>
        public long Count
        {
            get
            {
                return Doc.Count();
            }
        }

        public LiteDBHelper(LiteDatabase db, string DocName)
        {
            DB = db;
            this.DocName = DocName;
        }

        public static LiteDBHelper<T> CreateByFile(string dbFileName, string DocName)
        {
            // Opens or creates the file; the file stays held until Dispose.
            return new LiteDBHelper<T>(new LiteDatabase(new ConnectionString() { Filename = dbFileName }), DocName);
        }

        public void Dispose()
        {
            DB?.Dispose();
        }

        public void Insert(T t)
        {
            Doc.Insert(t);
        }

        public void Insert(IList<T> tls)
        {
            Doc.Insert(tls);
        }

        public void Update(T t)
        {
            Doc.Update(t);
        }

        public void Delete(BsonExpression q)
        {
            // Removes every document matching q, not just the first.
            Doc.DeleteMany(q);
        }

        public void Delete(int id)
        {
            Doc.Delete(id);
        }


        /// <summary>
        /// 根据条件查询记录数量
        /// </summary>
        public long FindCount(BsonExpression q)
        {
            return Doc.Count(q);
        }

        /// <summary>
        /// 分页查询记录
        /// </summary>
        public IList<T> FindAll(BsonExpression q, int skip, int take)
        {
            // Pages by position, for example skip 20 take 10 returns the 21st to 30th matches.
            return Doc.Find(q, skip, take).ToList();
        }

        public IList<T> FindAll()
        {
            var r = Doc.FindAll();
            // Always returns a list, empty when the collection has no documents.
            if (r.Any()) return r.ToList();
            return new List<T>();
        }

        public T Find(BsonExpression q)
        {
            // FindOne gives default(T) when nothing matches, which is what RBKHelper's null check
            // relies on.
            return Doc.FindOne(q);
        }
        /// <summary>
        /// 导入标签
        /// </summary>
        public void Import(string json)
        {

        }

       
        /// <summary>
        /// Strings are added as they are, numbers as their raw value text, and anything else as
        /// JSON, joined by ",\n"; for example "a", 5 and {x:1} become "a,\n5,\n{"x":1}".
        /// </summary>
        public static string ToStr(IEnumerable<BsonValue> results)
        {
            List<string> sl = new List<string>();
            foreach (BsonValue t in results)
            {
                if (t.IsString)
                {
                    sl.Add(t.AsString);
                }
                else if (t.IsNumber)
                {
                    sl.Add(t.RawValue?.ToString() ?? "");
                }
                else
                {
                    string s = JsonSerializer.Serialize(t);
                    sl.Add(s);
                }
            }
            return string.Join(",\n", sl);
        }

    }
}
