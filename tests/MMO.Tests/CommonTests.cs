/*
 * Checks the shared library on its own, without a connection or engine. Operation messages turn
 * into a byte-keyed parameter dictionary with To and back with From. Event payloads are rebuilt
 * from their event id and passed to the handler an IEventDataDb supplies. Item custom properties
 * convert to and from a Hashtable, and a hex Grid loads, saves and answers cell and neighbour
 * queries. Smaller tests cover vector and float math, move power packing, string hashing, the
 * attribute-driven object factory and the listener rules of PropValue and Property. Only
 * HexGridTests keeps state: each test gets its own 4 by 4 grid file in a fresh temporary
 * directory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using MMO.Common;
using MMO.Common.Mathv;
using MMO.Common.NetData;
using MMO.Common.Operations;
using MMO.Common.Utils;
using MMO.Common.World;
using MMO.Common.World.Hex;
using MMO.Common.World.SceneObjectTypes;
using Xunit;

namespace MMO.Tests
{
    public class OperationMessageTests
    {
        [Fact]
        public void RequestsAndResponsesComeBackWithAllTheirFields()
        {
            // The response mixes scalars, a string and three dictionaries, one holding SItemInfo
            // values, so their nested entries must survive the round trip too. m_strUserName is
            // left unset and is expected to come back null.
            var login = new Login.Response
            {
                m_eLoginType = ELoginType.eNORMAL,
                m_iAccontId = 7,
                m_strConnectionToken = "tok",
                m_vehicles = new Dictionary<int, SItemInfo> { { 3, new SItemInfo { m_vehicleId = 5, m_upgradeGun = -2, m_weaponId = 9 } } },
                m_friends = new Dictionary<int, string> { { 1, "ann" } },
                m_friendsStates = new Dictionary<int, byte> { { 1, 2 } },
            };
            // From is called on a new, empty instance and its result cast back, so the output of
            // To alone has to carry every field.
            var back = (Login.Response)new Login.Response().From(login.To());
            Assert.Equal(ELoginType.eNORMAL, back.m_eLoginType);
            Assert.Equal(7, back.m_iAccontId);
            Assert.Equal("tok", back.m_strConnectionToken);
            Assert.Equal(-2, back.m_vehicles[3].m_upgradeGun);
            Assert.Equal(9, back.m_vehicles[3].m_weaponId);
            Assert.Equal("ann", back.m_friends[1]);
            Assert.Equal(2, back.m_friendsStates[1]);
            Assert.Null(back.m_strUserName);

            // A UTC value is used, and after the round trip the member's online time must compare
            // equal to it.
            var online = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            var clan = new Cl2Rc_GetClanInfo.Response
            {
                m_name = "clan",
                m_vipClan = true,
                m_members = new List<Cl2Rc_GetClanInfo.MemberInfo> { new Cl2Rc_GetClanInfo.MemberInfo { m_id = 4, m_name = "bob", m_onlineUtf = online } },
            };
            var clanBack = (Cl2Rc_GetClanInfo.Response)new Cl2Rc_GetClanInfo.Response().From(clan.To());
            Assert.True(clanBack.m_vipClan);
            Assert.Equal(online, clanBack.m_members[0].m_onlineUtf);
            Assert.Equal("bob", clanBack.m_members[0].m_name);

            var rooms = new Cl2Rc_GetOpenGameRooms.Response { m_rooms = new List<SGameRoomInfo> { new SGameRoomInfo { m_name = "r", m_maxPlayer = 8, m_isPrivate = true } } };
            var roomsBack = (Cl2Rc_GetOpenGameRooms.Response)new Cl2Rc_GetOpenGameRooms.Response().From(rooms.To());
            Assert.Equal(8, roomsBack.m_rooms[0].m_maxPlayer);
            Assert.True(roomsBack.m_rooms[0].m_isPrivate);

            // Setting MovePower writes the signed-byte field m_movePower, so the round trip is
            // checked on that byte: -0.5 is expected as -64, which is -0.5 × 128.
            var move = new Move.Request { MovePower = -0.5f, m_rotation = 1.5f, m_pos = new Vec3(1, 2, 3) };
            var moveBack = (Move.Request)new Move.Request().From(move.To());
            Assert.Equal(-64, moveBack.m_movePower);
            Assert.Equal(3f, moveBack.m_pos.z);
            Assert.Equal(1.5f, moveBack.RotationPower);
        }

        [Fact]
        public void FromWithoutThePayloadThrows()
        {
            // An empty parameter dictionary makes From throw KeyNotFoundException instead of
            // leaving the fields at their defaults.
            Assert.Throws<KeyNotFoundException>(() => new Login.Request().From(new Dictionary<byte, object>()));
        }
    }

    public class EventMessageTests
    {
        /// <summary>
        /// Handler source for these tests: ItemProperties gets a handler whose delegate stores the
        /// decoded data in Received, and every other type gets null.
        /// </summary>
        private class Db : IEventDataDb
        {
            public ItemProperties Received;

            public IEventHandler Instance(EDataType type)
            {
                if (type == EDataType.ItemProperties)
                    return new MMO.Common.NetData.EventHandler<ItemProperties>(d => Received = d);
                return null;
            }
        }

        [Fact]
        public void AnEventIsReadAsItsClassAndHandedToItsHandler()
        {
            var props = new ItemCustomProperties();
            props.SetVec4("color", new Vec4(1, 2, 3, 4));
            props.SetBool("alive", true);
            var data = new ItemProperties((byte)EItemType.Weapon, 12, 3, props);
            var db = new Db();

            // ReadData rebuilds the payload for EventDataId from data.To() and returns the handler
            // Db gave for that type. Exec then runs the delegate and reports true.
            var handler = EventDataReader.ReadData(db, data.EventDataId, data.To());
            Assert.True(handler.Exec());

            Assert.Equal(12, db.Received.m_itemId);
            Assert.Equal(3, db.Received.m_revisionId);
            Assert.Equal(4f, db.Received.m_properties.GetVec4("color").w);
            Assert.True(db.Received.m_properties.GetBool("alive"));
        }

        [Fact]
        public void AnEventTheHandlerDoesNotTakeGivesNoHandler()
        {
            var data = new ItemDestroyed();
            // Db has no handler for ItemDestroyed, so ReadData returns null rather than a handler
            // to run.
            Assert.Null(EventDataReader.ReadData(new Db(), data.EventDataId, data.To()));
        }
    }

    public class ItemCustomPropertiesTests
    {
        [Fact]
        public void EachValueTypeGoesToAHashtableAndBack()
        {
            // One entry for each accepted value type: float, int, string, Vec3, Vec4, byte and
            // bool. The byte has to come back as a byte, not widened.
            var table = new Hashtable
            {
                { "f", 1.5f }, { "i", 3 }, { "s", "x" }, { "v3", new Vec3(1, 2, 3) },
                { "v4", new Vec4(1, 2, 3, 4) }, { "b", (byte)7 }, { "o", true },
            };
            var props = new ItemCustomProperties(table);
            Assert.Equal(1.5f, props.GetFloat("f"));
            Assert.Equal(3, props.GetInt("i"));
            Assert.Equal("x", props.GetStr("s"));
            Assert.Equal(2f, props.GetVec3("v3").y);
            Assert.Equal(4f, props.GetVec4("v4").w);
            Assert.Equal(7, props.GetByte("b"));
            Assert.True(props.GetBool("o"));
            // A missing key yields the default passed in. For vectors the default is the shared
            // ZERO instance itself, as Assert.Same shows, not a new value.
            Assert.Equal(-1, props.GetInt("missing", -1));
            Assert.Same(Vec3.ZERO, props.GetVec3("missing"));
            Assert.Same(Vec4.ZERO, props.GetVec4("missing"));

            var back = props.ToHashtable();
            Assert.Equal(7, back.Count);
            Assert.Equal((byte)7, back["b"]);
        }

        [Fact]
        public void AnUnknownValueTypeThrows()
        {
            // 1.0 is a double literal, a type outside the seven above, so the constructor throws
            // SystemException.
            Assert.Throws<SystemException>(() => new ItemCustomProperties(new Hashtable { { "d", 1.0 } }));
        }
    }

    /// <summary>
    /// xUnit makes a new instance per test, so the constructor writes and loads a fresh grid file
    /// and Dispose deletes the directory afterwards. The GUID in the name keeps the directories of
    /// different instances apart.
    /// </summary>
    public class HexGridTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "hex" + Guid.NewGuid().ToString("N"));
        private readonly Grid m_grid = new Grid();

        public HexGridTests()
        {
            Directory.CreateDirectory(m_dir);
            // Sixteen cells stored row by row, so index = y × 4 + x. Index 5 is cell (1,1) and
            // gets type 1; index 7 is cell (3,1) and gets height 3.5.
            var wrapper = new GridSerializeWrapper { width = 4, height = 4, radius = 1f, cells = new CellSerializeWrapper[16] };
            for (int i = 0; i < 16; ++i)
                wrapper.cells[i] = new CellSerializeWrapper { t = i == 5 ? 1 : 0, h = i == 7 ? 3.5f : 0f };
            using (var file = File.Create(Path.Combine(m_dir, "in.xml")))
                new XmlSerializer(typeof(GridSerializeWrapper)).Serialize(file, wrapper);
            Assert.True(m_grid.Load(Path.Combine(m_dir, "in.xml")));
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Cells takes x, then 0, then y; the middle index is always 0 here.
        /// </summary>
        private ICell Cell(int x, int y)
        {
            return m_grid.Cells[x, 0, y];
        }

        [Fact]
        public void SaveAndLoadKeepSizeTypesAndHeights()
        {
            Assert.Equal(4, m_grid.Width);
            // Type 1 from the wrapper reads back as NOT_PASS, and the height stored at index 7
            // becomes the y of cell (3,1)'s center.
            Assert.Equal(ECellType.NOT_PASS, Cell(1, 1).Type);
            Assert.Equal(3.5f, Cell(3, 1).Center.y);

            var file = Path.Combine(m_dir, "out.xml");
            // The second Grid loaded from the saved file must give the same height, types and
            // heights as the first.
            Assert.True(m_grid.Save(file));
            var loaded = new Grid();
            loaded.Load(file);
            Assert.Equal(4, loaded.Height);
            Assert.Equal(ECellType.NOT_PASS, loaded.Cells[1, 0, 1].Type);
            Assert.Equal(3.5f, loaded.Cells[3, 0, 1].Center.y);
        }

        [Fact]
        public void GetCellFindsTheCellTheNeighbourOrNothing()
        {
            // With radius 1, the point (1.5, 0, 0.866) is expected in cell (1,0); 0.866 is about
            // √3/2.
            Assert.Same(Cell(1, 0), m_grid.GetCell(new Vec3(1.5f, 0, 0.866f)));
            // The first guess is cell (0,0), which does not hold the point; its neighbour does.
            Assert.Same(Cell(1, 0), m_grid.GetCell(new Vec3(1.45f, 0, 0.5f)));
            // Near the corner that (2,1) shares with (2,2) and (3,1); just past the left edge of (0,0).
            Assert.Same(Cell(2, 1), m_grid.GetCell(new Vec3(3.45f, 0, 2.51f)));
            // Off-grid points give null rather than the nearest edge cell, whether they lie just
            // outside or far away on either side.
            Assert.Null(m_grid.GetCell(new Vec3(-1.05f, 0, 0)));
            Assert.Null(m_grid.GetCell(new Vec3(-5, 0, -5)));
            Assert.Null(m_grid.GetCell(new Vec3(50, 0, 1)));
        }

        [Fact]
        public void NeighboursFollowTheColumnParityAndTheEdges()
        {
            // Assert.Equal compares in sequence, so these arrays also fix the order of the
            // returned (x, z) pairs. Corner cells lose the indexes outside 0..3. Odd column 1 at
            // row 0 reaches rows 0 and 1 of columns 0 and 2. Even column 2 at row 2 reaches rows 1
            // and 2 of columns 1 and 3.
            Assert.Equal(new[] { "0,1", "1,0" }, Indexes(Grid.GetNeighboringCellsIndex(0, 0, 4, 4)));
            Assert.Equal(new[] { "0,0", "0,1", "1,1", "2,0", "2,1" }, Indexes(Grid.GetNeighboringCellsIndex(1, 0, 4, 4)));
            Assert.Equal(new[] { "1,1", "1,2", "2,1", "2,3", "3,1", "3,2" }, Indexes(Grid.GetNeighboringCellsIndex(2, 2, 4, 4)));
            Assert.Equal(new[] { "2,3", "3,2" }, Indexes(Grid.GetNeighboringCellsIndex(3, 3, 4, 4)));

            Assert.True(m_grid.IsNeighboring(Cell(0, 0), Cell(1, 0)));
            Assert.False(m_grid.IsNeighboring(Cell(0, 0), Cell(2, 2)));
        }

        [Fact]
        public void NearestAndDirectedNeighbours()
        {
            // GetDirectedNeighboringCell takes a Cell rather than an ICell, hence the cast. A +x
            // direction leads to the next column and +z to the next row.
            var origin = (MMO.Common.World.Hex.Cell)Cell(0, 0);
            Assert.Same(Cell(1, 0), m_grid.GetDirectedNeighboringCell(origin, new Vec3(1, 0, 0)));
            Assert.Same(Cell(0, 1), m_grid.GetDirectedNeighboringCell(origin, new Vec3(0, 0, 1)));
            // From (3, 0, 2) with arguments 1 and 1 the cell found is (2,1). With a predicate only
            // the impassable cell (1,1) satisfies, the result is null.
            Assert.Same(Cell(2, 1), m_grid.GetNearNeighboringCell(new Vec3(3, 0, 2f), 1, 1));
            Assert.Null(m_grid.GetNearNeighboringCell(new Vec3(3, 0, 2f), 1, 1, c => c.Type == ECellType.NOT_PASS));
        }

        private static string[] Indexes(List<Vector> cells)
        {
            return cells.ConvertAll(v => v.X + "," + v.Z).ToArray();
        }
    }

    public class MathTests
    {
        [Fact]
        public void Vec3Operations()
        {
            var a = new Vec3(1, 2, 2);
            // (1, 2, 2) has length √(1 + 4 + 4) = 3.
            Assert.Equal(3f, a.Len());
            Assert.Equal(5f, (a + new Vec3(4, 0, 0)).x);
            Assert.Equal(-1f, (a - new Vec3(2, 0, 0)).x);
            Assert.Equal(4f, (a * 2f).y);
            // Vec3 times Vec3 multiplies component by component: 2 × 3 = 6 in y.
            Assert.Equal(6f, (a * new Vec3(1, 3, 1)).y);
            Assert.Equal(1.5f, Vec3.Lerp(Vec3.ZERO, new Vec3(3, 0, 0), 0.5f).x);
            Assert.Equal(3f, Vec3.Distance(Vec3.ZERO, a));
            // Distance2D leaves out y: (0,9,0) and (1,0,0) differ by 1 in x and 0 in z.
            Assert.Equal(1f, Vec3.Distance2D(new Vec3(0, 9, 0), new Vec3(1, 0, 0)));
            Assert.Equal(1f, a.normalized.Len(), 5);
        }

        [Fact]
        public void FltClampLerpAndPackedMovePower()
        {
            Assert.Equal(1f, Flt.Clamp(5f, 0f, 1f));
            Assert.Equal(0f, Flt.Clamp(-5f, 0f, 1f));
            Assert.Equal(0.5f, Flt.Clamp(0.5f, 0f, 1f));
            Assert.Equal(2.5f, Flt.Lerp(2f, 3f, 0.5f));

            // 1 and -1 reach the two ends of the signed-byte range, 127 and -128, and each reads
            // back exactly through MovePower; 0 packs to 0.
            var move = new Move.Request();
            move.MovePower = 1f;
            Assert.Equal(127, move.m_movePower);
            Assert.Equal(1f, move.MovePower);
            move.MovePower = -1f;
            Assert.Equal(-128, move.m_movePower);
            Assert.Equal(-1f, move.MovePower);
            Assert.Equal(0, 0f.PackSByte());
        }
    }

    public class UtilsTests
    {
        public class Shape { }

        /// <summary>
        /// The attribute registers Square with ObjectsFactory&lt;Shape&gt; under its class name;
        /// Shape carries no attribute.
        /// </summary>
        [RegInFactory(typeof(Shape))]
        public class Square : Shape { }

        [Fact]
        public void HashIsTheMd5Hex()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MMO.Common.Utils.String.Hash("abc"));
        }

        [Fact]
        public void FactoryProducesRegisteredTypesByName()
        {
            // Produce makes a new instance of the type registered under a name. An unknown name
            // gives null, and so does Find for the unregistered base class.
            Assert.IsType<Square>(ObjectsFactory<Shape>.Produce("Square"));
            Assert.Null(ObjectsFactory<Shape>.Produce("Circle"));
            Assert.Null(ObjectsFactory<Shape>.Find("Shape"));
        }

        [Fact]
        public void PropValueTellsEverySetAndPropertyOnlyChanges()
        {
            var calls = new List<int>();
            var value = new PropValue<int>();
            // The true argument makes AddListener call the new listener at once with the current
            // value, 0. Setting 0 again still notifies, so two calls are recorded.
            value.AddListener(calls.Add, true);
            value.Value = 0;
            Assert.Equal(new[] { 0, 0 }, calls);
            // calls.Add yields an equal delegate each time, so RemoveListener finds the one added,
            // and setting 4 afterwards records nothing.
            value.RemoveListener(calls.Add);
            value.Value = 4;
            Assert.Equal(2, calls.Count);

            var named = new List<string>();
            // Property notifies with its name, and only on a change: setting 1 over the initial 1
            // is silent, while SetValue(2) gives "hp2".
            var prop = new Property<int>("hp", 1);
            prop.AddListener((n, v) => named.Add(n + v));
            prop.Value = 1;
            prop.SetValue(2);
            Assert.Equal(new[] { "hp2" }, named);
            // SetValue takes an object; a string given to an int property throws
            // InvalidCastException.
            Assert.Throws<InvalidCastException>(() => prop.SetValue("x"));
        }
    }
}
