namespace Tests.Licensing
{
    using PELRAVEL;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xunit;

    /// <summary>
    /// The containers the converter builds its responses in, created as it creates them.
    /// </summary>
    public class ContainerTests
    {
        /// <summary>
        /// The container types are not public, so they are looked up by name and built through a
        /// non-public constructor; a missing type throws instead of returning null.
        /// </summary>
        private static T Create<T>(String typeName)
        {
            return (T)Activator.CreateInstance(typeof(CLLConverter).Assembly.GetType(typeName, true), true);
        }

        [Fact]
        public void OrderedMapInsertFindEraseCopyEnumerate()
        {
            IDictionary<String, String> map = Create<IDictionary<String, String>>("cliext.OrderedMap");
            // A fixed seed makes the 400 steps the same on every run, so a failure can be
            // replayed.
            Random random = new Random(7);
            // The map must enumerate in ordinal key order, which SortedDictionary with
            // StringComparer.Ordinal reproduces.
            SortedDictionary<String, String> expected = new SortedDictionary<String, String>(StringComparer.Ordinal);
            for (int step = 0; step < 400; step++)
            {
                String key = "k" + random.Next(60);
                if (random.Next(3) == 0)
                    Assert.Equal(expected.Remove(key), map.Remove(key));
                else if (!expected.ContainsKey(key))
                {
                    expected[key] = "v" + step;
                    map.Add(key, "v" + step);
                }
                // Order and contents are compared after every step, not only at the end.
                Assert.Equal(expected.ToList(), map.ToList());
            }

            // Adding a key that is already present must keep the stored value and must not throw.
            map.Add(expected.Keys.First(), "ignored");
            Assert.Equal(expected[expected.Keys.First()], map[expected.Keys.First()]);
            String value;
            Assert.False(map.TryGetValue("missing", out value));
            Assert.Equal(expected.Count, map.Count);
            Assert.Equal(expected.Keys, map.Keys);

            KeyValuePair<String, String>[] copy = new KeyValuePair<String, String>[map.Count + 2];
            // Copying at offset 2 leaves the first two slots at their default values.
            map.CopyTo(copy, 2);
            Assert.Equal(expected.ToList(), copy.Skip(2).ToList());

            // The clone must be independent: clearing the original leaves it full.
            IDictionary<String, String> clone = (IDictionary<String, String>)((ICloneable)map).Clone();
            map.Clear();
            Assert.Empty(map);
            Assert.Equal(expected.ToList(), clone.ToList());
        }

        [Fact]
        public void ListsInsertFindEraseCopyEnumerate()
        {
            ICollection<FeatureProperties> list = Create<ICollection<FeatureProperties>>("cliext.CloneableFeaturePropertyList");
            FeatureProperties[] items = Enumerable.Range(0, 4).Select(n => new FeatureProperties { vendorString = "f" + n }).ToArray();
            // items[1] is added twice. Remove drops the first copy, so the second copy stays last.
            foreach (FeatureProperties item in items.Concat(new[] { items[1] }))
                list.Add(item);
            Assert.Equal(5, list.Count);
            Assert.True(list.Contains(items[2]));
            Assert.True(list.Remove(items[1]));
            Assert.False(list.Contains(new FeatureProperties()));
            Assert.Equal(new[] { items[0], items[2], items[3], items[1] }, list.ToArray());

            FeatureProperties[] copy = new FeatureProperties[5];
            list.CopyTo(copy, 1);
            // copy[0] stays null because copying starts at index 1.
            Assert.Equal(new[] { null, items[0], items[2], items[3], items[1] }, copy);

            ICollection<FeatureProperties> clone = (ICollection<FeatureProperties>)((ICloneable)list).Clone();
            list.Clear();
            Assert.Empty(list);
            Assert.Equal(new[] { items[0], items[2], items[3], items[1] }, clone.ToArray());

            ICollection<ProductInfo> products = Create<ICollection<ProductInfo>>("cliext.CloneableProductInfoList");
            ICollection<EntitlementResponse> entitlements = Create<ICollection<EntitlementResponse>>("cliext.EntitlementResponseList");
            // The product and entitlement lists are checked only for add, enumerate and remove.
            ProductInfo product = new ProductInfo("p", "1");
            EntitlementResponse entitlement = new EntitlementResponse("e", null);
            products.Add(product);
            entitlements.Add(entitlement);
            Assert.Equal(new[] { product }, products.ToArray());
            Assert.Equal(new[] { entitlement }, entitlements.ToArray());
            Assert.True(products.Remove(product) && entitlements.Remove(entitlement));
            Assert.Empty(products);
            Assert.Empty(entitlements);
        }
    }
}
