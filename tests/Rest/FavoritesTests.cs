// A favourite set, listed and removed again (FavoritesInterface); each user sees only their own.
using System.Linq;
using MelviVex;
using MelviVex._jsonData;
using Xunit;

namespace Tests
{
    public class FavoritesTests : RestRun
    {
        /// <summary>
        /// A property rather than a field, so every use builds a fresh item and no test sees
        /// another test's changes to it.
        /// </summary>
        static JsonFavoritesItem Sofa { get { return new JsonFavoritesItem { value_name = "布艺三人沙发", Value_Type = JsonFavoritesItem.ValueType.commodity, value_id = "502" }; } }

        [Fact]
        public void ToggleAndListFavourites()
        {
            var token = One;
            string id;
            // add reports the new favourite's id through the out parameter; the later delete and
            // query calls use that id.
            Assert.Equal(RequestState.Successful, FavoritesInterface.add(out id, token, Sofa));
            Assert.NotNull(id);

            int all;
            JsonFavoritesItem[] items;
            // An item with only Value_Type set acts as the filter for querymultiple, here limiting
            // the list to commodities.
            var commodities = new JsonFavoritesItem { Value_Type = JsonFavoritesItem.ValueType.commodity };
            Assert.Equal(RequestState.Successful, FavoritesInterface.querymultiple(out all, out items, token, 0, 100, commodities));
            Assert.Equal(1, all);
            Assert.Equal("502", items.Single().value_id);
            Assert.Equal(JsonFavoritesItem.ValueType.commodity, items.Single().Value_Type);
            // user_id is never set on Sofa, so the "1" read back here is filled in from the token.
            Assert.Equal("1", items.Single().user_id);

            // After the delete, the same filter gives a count of 0 and an empty array, not null.
            Assert.Equal(RequestState.Successful, FavoritesInterface.delete(token, id));
            Assert.Equal(RequestState.Successful, FavoritesInterface.querymultiple(out all, out items, token, 0, 100, commodities));
            Assert.Equal(0, all);
            Assert.Empty(items);
        }

        [Fact]
        public void OneUsersFavouritesAreNotAnothers()
        {
            string id;
            Assert.Equal(RequestState.Successful, FavoritesInterface.add(out id, One, Sofa));
            var two = Two;
            int all;
            JsonFavoritesItem[] items;
            // Without a filter argument every favourite of the second user is listed, and the
            // first user's new one is not among them.
            Assert.Equal(RequestState.Successful, FavoritesInterface.querymultiple(out all, out items, two, 0, 100));
            Assert.Empty(items);
            // Deleting another user's favourite gives NoData, and the call does not report success
            // for an id the caller does not own.
            Assert.Equal(RequestState.NoData, FavoritesInterface.delete(two, id));
        }

        [Fact]
        public void QueryOfAGoneFavouriteIsUndefined()
        {
            var token = One;
            string id;
            FavoritesInterface.add(out id, token, Sofa);
            JsonFavoritesItem item;
            Assert.Equal(RequestState.Successful, FavoritesInterface.query(out item, token, id));
            Assert.Equal("布艺三人沙发", item.value_name);
            FavoritesInterface.delete(token, id);
            // A query for a deleted favourite gives Undefined, while a deleted sample house gives
            // NoData; either way the out item is still non-null.
            Assert.Equal(RequestState.Undefined, FavoritesInterface.query(out item, token, id));
            Assert.NotNull(item);
        }
    }
}
