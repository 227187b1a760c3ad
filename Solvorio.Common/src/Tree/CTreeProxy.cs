/*
 * Holds a lightweight copy of a tree node's identifying fields and resolves back to the persisted
 * object through NodeType and ID. The operations that would change codes, parents or
 * initialisation all throw NotImplementedException, so a proxy is for reading and lookup only.
 */
using Newtonsoft.Json;
using NHibernate;
using System;
using System.Collections.Generic;
using NHibernate.Linq;
using Solvorio.Common;
using System.Collections;

namespace Solvorio.Tree
{
    public class CTreeProxy : CTree, ITreeProxy
    {
        private Type nodeType;

        /// <summary>
        /// The proxy keeps its parent itself: through ITreeProxy it implements ITreeNode again, so
        /// ITreeNode.Parent is this property.
        /// </summary>
        public new ITreeNode Parent { get; set; }

        public virtual Type NodeType { get => nodeType; set => nodeType = value; }

        /// <summary>
        /// Copies ID, Code, Path, Name and Comments only. Parent and NodeType are not copied, so
        /// set them separately. A non-ITreeNode obj throws InvalidCastException.
        /// </summary>
        public virtual void LoadFromObject(object obj)
        {
            ITreeNode rhs = (ITreeNode)obj;
            this.ID = rhs.ID;
            this.Code = rhs.Code;
            this.Path = rhs.Path;
            this.Name = rhs.Name;
            this.Comments = rhs.Comments;
        }

        public virtual object GetObject()
        {
            // NodeType must be set before this call; LoadFromObject does not fill it in.
            return CPersistable.Get(NodeType, ID);
        }

        public override long GetNewCode()
        {
            throw new NotImplementedException();
        }

        public override void Init(ITreeNode parent, DBSession dbs)
        {
            throw new NotImplementedException();
        }

        public override void ChangeCode(long newCode, int base10)
        {
            throw new NotImplementedException();
        }

        public override void ChangeCode(DBSession dbs, long newCode, int base10
          , IList<long> existCodes)
        {
            throw new NotImplementedException();
        }

        public override void ChangeParent(DBSession dbs, ITreeNode newParent, long newCode)
        {
            throw new NotImplementedException();
        }
    }
}
