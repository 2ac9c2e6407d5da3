/*
 * Ordered list of datapool nodes that gives each added node a collection-local Id from a running
 * counter and can carry an ImageCollection for the nodes' images. Lookups by Id, data source Guid,
 * DatapoolIdent or parent Id scan the list linearly and return the first match or null.
 * AddDatapoolNodes merges another collection, appending its images and storing in each merged node
 * the offset at which those images start.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using DevExpress.Utils;

namespace Alredor.Common.Datapool
{
    public class DatapoolNodeCollection : CollectionBase
    {
        /// <summary>
        /// Last Id handed out; it starts at 0, so the first node gets 1, and ids are not reused
        /// after DeleteNode.
        /// </summary>
        private Int32 _id;
        private ImageCollection _datapoolImages;

        public DatapoolNodeCollection(ImageCollection datapoolImages)
        {
            _datapoolImages = datapoolImages;
            _id = 0;
        }

        public DatapoolNodeCollection() : this(null) {}

        public DatapoolNode this[int index]
        {
            get { return (DatapoolNode)List[index]; }
        }

        public void AddDatapoolNodes(DatapoolNodeCollection nodeCollection)
        {
            Int32 startImageIndex = 0;
            // With no images of its own, this collection takes over the other collection's
            // ImageCollection object, so both refer to the same one and Dispose on either disposes
            // it; the offset stays 0.
            if (_datapoolImages == null)
            {
                _datapoolImages = nodeCollection.DatapoolImages;
            }
            else
            {
                // The offset equals the number of images already held, e.g. 5 existing images give
                // every merged node StartImageIndex 5.
                startImageIndex = _datapoolImages.Images.Count;
                // A collection without images adds none.
                if (nodeCollection.DatapoolImages != null)
                {
                    foreach (System.Drawing.Image image in nodeCollection.DatapoolImages.Images)
                    {
                        _datapoolImages.AddImage(image);
                    }
                }
            }

            // Merged nodes get fresh Ids from this collection's counter, which replace their
            // previous ones.
            foreach (DatapoolNode node in nodeCollection)
            {
                node.StartImageIndex = startImageIndex;
                this.AddNode(node);
            }
        }


        public Int32 AddNode(Guid prgId, Boolean isRootNode, String baseText, Int32 imageIndex, DatapoolNode parentNode)
        {
            return this.AddNode(new DatapoolNode(prgId, isRootNode, baseText, imageIndex, parentNode));
        }

        public Int32 AddNode(Guid prgId, Boolean isRootNode, String baseText, Int32 imageIndex, DatapoolNode parentNode, Int32 sortIndex)
        {
            return this.AddNode(new DatapoolNode(prgId, isRootNode, baseText, imageIndex, parentNode, sortIndex));
        }

        public Int32 AddNode(Guid prgId, Boolean isRootNode, String baseText, Int32 imageIndex)
        {
            return this.AddNode(new DatapoolNode(prgId, isRootNode, baseText, imageIndex));
        }

        public Int32 AddNode(DatapoolNode node)
        {
            // Any Id the node already has is overwritten, and the returned value is the new Id.
            _id++;

            node.Id = _id;
            List.Add(node);

            return _id;
        }


        public ImageCollection DatapoolImages
        {
            get { return _datapoolImages; }
        }

        public void DeleteNode(DatapoolNode node)
        {
            DeleteNode(node.Id);
        }

        /// <summary>
        /// An unknown Id leaves the list unchanged.
        /// </summary>
        public void DeleteNode(Int32 id)
        {
            DatapoolNode node = GetItemById(id);
            if (node != null)
            {
                List.Remove(node);
            }
        }

        public DatapoolNode GetDatapoolNode(Guid datasourceId)
        {
            DatapoolNode node = null;

            foreach (DatapoolNode currNode in List)
            {
                if (currNode.DataSourceId == datasourceId)
                {
                    node = currNode;
                    break;
                }
            }

            return node;
        }

        public DatapoolNode GetDatapoolNode(Int32 datapoolIdent)
        {
            DatapoolNode node = null;

            foreach (DatapoolNode currNode in List)
            {
                if (currNode.DatapoolIdent == datapoolIdent)
                {
                    node = currNode;
                    break;
                }
            }

            return node;
        }

        /// <summary>
        /// Counts direct children only, that is nodes whose ParentId equals node.Id; grandchildren
        /// are not counted.
        /// </summary>
        public Int32 GetSubNodesCount(DatapoolNode node)
        {
            Int32 count = 0;

            foreach (DatapoolNode currNode in List)
            {
                if (currNode.ParentId == node.Id)
                {
                    count++;
                }
            }

            return count;
        }

        public DatapoolNode GetItemById(Int32 id)
        {
            DatapoolNode returnValue = null;

            foreach (DatapoolNode node in this)
            {
                if (node.Id == id)
                {
                    returnValue = node;
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Only the image collection is disposed; the nodes stay in the list.
        /// </summary>
        public void Dispose()
        {
            if (_datapoolImages != null)
            {
                _datapoolImages.Dispose();
            }
        }

    }
}
