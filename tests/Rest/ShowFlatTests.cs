// The popular show-flats (HotSampleHouseInterface): the style ranking, the list by style and by keyword;
// and the photo album (SampleHouseInterface.PhotoAlbum) of a sample house.
using System.Linq;
using MelviVex;
using MelviVex._jsonData;
using Xunit;

namespace Tests
{
    public class ShowFlatTests : RestRun
    {
        [Fact]
        public void StylesThenShowFlatsByStyleAndKeyword()
        {
            // One claims a fresh token through the client each time it is read, so it is read once
            // and reused.
            var token = One;
            JsonSampleHouse_hotstyle[] styles;
            Assert.Equal(RequestState.Successful, HotSampleHouseInterface.queryhotstyle(out styles, token));
            Assert.Equal(new[] { "现代", "北欧", "中式" }, styles.Select(s => s.style_name).ToArray());

            int all;
            JsonSampleHouse[] flats;
            // The style query takes the style before the start and count; the keyword query below
            // takes the start and count before the keyword.
            Assert.Equal(RequestState.Successful, HotSampleHouseInterface.querymultiple_bystyle(out all, out flats, token, "北欧", 0, 10));
            // Single fails unless exactly one house matches, so this also checks that 101 is left
            // out.
            Assert.Equal("102", flats.Single().id);
            Assert.Equal(RequestState.Successful, HotSampleHouseInterface.querymultiple_bykeyword(out all, out flats, token, 0, 10, "两室"));
            Assert.Equal("101", flats.Single().id);
        }

        [Fact]
        public void AlbumPhotoAddedUpdatedAndDeleted()
        {
            var token = One;
            string id;
            // The new photo's id comes back through the out value and is used by every later call.
            Assert.Equal(RequestState.Successful, SampleHouseInterface.PhotoAlbum.add(out id, token, "101", new JsonImage { image_big = "big.jpg", image_small = "small.jpg" }));
            // Only image_big is sent; the check below shows image_small is kept, so fields left
            // null are not overwritten.
            Assert.Equal(RequestState.Successful, SampleHouseInterface.PhotoAlbum.update(token, id, new JsonImage { image_big = "big2.jpg" }));
            JsonImage photo;
            Assert.Equal(RequestState.Successful, SampleHouseInterface.PhotoAlbum.query(out photo, token, id));
            Assert.Equal("big2.jpg", photo.image_big);
            Assert.Equal("small.jpg", photo.image_small);
            Assert.Equal(RequestState.Successful, SampleHouseInterface.PhotoAlbum.delete(token, id));
            // A gone photo is a 1002 reply, which the album's query counts as done with no data.
            Assert.Equal(RequestState.Successful, SampleHouseInterface.PhotoAlbum.query(out photo, token, id));
            // With no data the out value is null, not an empty photo.
            Assert.Null(photo);
        }
    }
}
