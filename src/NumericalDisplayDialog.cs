/*
 * Small floating window that shows a byte array as hex and as 32- and 64-bit signed and unsigned
 * integers, each read big- and little-endian. It also shows the big-endian reading as DateTime
 * ticks. The constructor stacks a big-endian grid, a separator, a little-endian grid and an OK
 * button in one vertical sizer. The Generate methods zero-pad short input at the high end and read
 * the number through a BinaryReader over a MemoryStream. If conversion throws, each prints the
 * exception and returns zero or DateTime(0).
 */
using System;
using System.Text;
using System.IO;
using wx;

public class NumericalDisplayDialog : MiniFrame

{
    protected BoxSizer MainSizer;

    //Data - I don't want to write an interpreter, so these will do for now...
        protected StaticText HexLabel1_LE;
        protected StaticText HexLabel2_LE;
        protected StaticText HexLabel1;
        protected StaticText HexLabel2;

        protected StaticText U32_DecLabel1_LE;       //32 bit integers (unsigned and signed); 64 bit
        protected StaticText U32_DecLabel2_LE;

        protected StaticText I32_DecLabel1_LE;       //32 bit integers (unsigned and signed); 64 bit
        protected StaticText I32_DecLabel2_LE;

        protected StaticText U64_DecLabel1_LE;       //32 bit integers (unsigned and signed); 64 bit
        protected StaticText U64_DecLabel2_LE;

        protected StaticText I64_DecLabel1_LE;       //32 bit integers (unsigned and signed); 64 bit
        protected StaticText I64_DecLabel2_LE;

        protected StaticText U32_DecLabel1;       //32 bit integers (unsigned and signed); 64 bit
        protected StaticText U32_DecLabel2;

        protected StaticText I32_DecLabel1;       //32 bit integers (unsigned and signed); 64 bit
        protected StaticText I32_DecLabel2;

        protected StaticText U64_DecLabel1;       //32 bit integers (unsigned and signed); 64 bit
        protected StaticText U64_DecLabel2;

        protected StaticText I64_DecLabel1;       //32 bit integers (unsigned and signed); 64 bit
        protected StaticText I64_DecLabel2;

        protected StaticText DT_Label1;
        protected StaticText DT_Label2;
        
    //Ok Button
    protected Button OkButton;
    /// <summary>
    /// Reads the first four bytes of Source as a signed integer in the requested byte order;
    /// shorter input forms the low-order bytes. Example: {0x01, 0x02} gives 258 (0x0102) big-endian
    /// and 513 (0x0201) little-endian; an empty array gives 0.
    /// </summary>
    private int GenerateInt32(byte[] Source, bool BigEndian)
    {
        int newNum=0;
        try
        {
            //Pad it out to 4 bytes (the maximum for this function):
            byte[] Temp = new byte[4];
            // Array.Reverse works in place, so reversing the clone leaves the caller's array,
            // which is passed to every Generate call, as it was.
            Source = (byte[])Source.Clone();
            int Padding = 0;
            // With four or more bytes, only the first four are reversed and copied, so later bytes
            // are ignored. With fewer, the whole copy is reversed and copied to the start of Temp,
            // leaving the Padding high bytes zero.
            if (Source.Length < 4) {
                Padding = (4 - (Source.Length));
                Array.Reverse(Source);    
            } else 
                Array.Reverse(Source, 0, 4);
            // Copies 4 - Padding bytes: all of a short source, or exactly four otherwise.
            for (int i = 0; i + Padding < 4; i++)
                Temp[i] = Source[i];

            // BinaryReader always reads little endian, so Temp already gives the big-endian
            // number; little endian reverses the bytes that came from Source.
            if (!BigEndian)
                Array.Reverse(Temp, 0, 4 - Padding);
            MemoryStream TheStream = new MemoryStream(Temp);
            BinaryReader BR = new BinaryReader(TheStream);
            // The bit pattern is read as signed, so four 0xFF bytes give -1; shorter input is
            // never negative, since its high padding is zero.
            newNum = BR.ReadInt32();
        } catch (Exception e)
        {
            // Any exception, such as from a null array, is printed, and the method returns 0.
            Console.WriteLine(e);
        }
        return newNum;
    }
    
    /// <summary>
    /// Same steps as GenerateInt32, read as unsigned: four 0xFF bytes give 4294967295 instead of
    /// -1.
    /// </summary>
    private UInt32 GenerateUInt32(byte[] Source, bool BigEndian)
    {
        UInt32 newNum = 0;
        try
        {
            //Pad it out to 4 bytes (the maximum for this function):
            byte[] Temp = new byte[4];
            Source = (byte[])Source.Clone();
            int Padding = 0;
            if (Source.Length < 4) {
                Padding = (4 - (Source.Length));
                Array.Reverse(Source);    
            } else 
                Array.Reverse(Source, 0, 4);
            for (int i = 0; i + Padding < 4; i++)
                Temp[i] = Source[i];

            if (!BigEndian)
                Array.Reverse(Temp, 0, 4 - Padding);
            MemoryStream TheStream = new MemoryStream(Temp);
            BinaryReader BR = new BinaryReader(TheStream);
            newNum = BR.ReadUInt32();
        } catch (Exception e)
        {
            Console.WriteLine(e);
        }
        return newNum;
    }

    /// <summary>
    /// Eight-byte version of GenerateInt32. Example: {0x01, 0x00, 0x00, 0x00, 0x00} gives
    /// 0x0100000000 = 4294967296 big-endian and 1 little-endian.
    /// </summary>
    private long GenerateInt64(byte[] Source, bool BigEndian)
    {
        long newNum=0;
        try
        {
            //Pad it out to 8 bytes (the maximum for this function):
            byte[] Temp = new byte[8];
            Source = (byte[])Source.Clone();
            int Padding = 0;
            if (Source.Length < 8) {
                Padding = (8 - (Source.Length));
                Array.Reverse(Source);    
            } else 
                Array.Reverse(Source, 0, 8);
            for (int i = 0; i + Padding < 8; i++)
                Temp[i] = Source[i];

            // Only the 8 - Padding copied bytes are reversed for little endian, so the zero
            // padding stays at the high end.
            if (!BigEndian)
                Array.Reverse(Temp, 0, 8 - Padding);
            MemoryStream TheStream = new MemoryStream(Temp);
            BinaryReader BR = new BinaryReader(TheStream);
            newNum = BR.ReadInt64();
        } catch (Exception e)
        {
            Console.WriteLine(e);
        }
        return newNum;
    }
    
    /// <summary>
    /// Unsigned counterpart of GenerateInt64: eight 0xFF bytes give 18446744073709551615 rather
    /// than -1.
    /// </summary>
    private ulong GenerateUInt64(byte[] Source, bool BigEndian)
    {
        ulong newNum=0;
        try
        {
            //Pad it out to 8 bytes (the maximum for this function):
            byte[] Temp = new byte[8];
            Source = (byte[])Source.Clone();
            int Padding = 0;
            if (Source.Length < 8) {
                Padding = (8 - (Source.Length));
                Array.Reverse(Source);    
            } else 
                Array.Reverse(Source, 0, 8);
            for (int i = 0; i + Padding < 8; i++)
                Temp[i] = Source[i];

            if (!BigEndian)
                Array.Reverse(Temp, 0, 8 - Padding);
            MemoryStream TheStream = new MemoryStream(Temp);
            BinaryReader BR = new BinaryReader(TheStream);
            newNum = BR.ReadUInt64();
        } catch (Exception e)
        {
            Console.WriteLine(e);
        }
        return newNum;
    }
/// <summary>
/// Reads the first 8 bytes as the ticks of a .NET DateTime.
/// </summary>
/// <param name="Source">byte array holding the ticks</param>
/// <returns>DateTime built from the ticks, or DateTime(0) when they are out of range</returns>
    private DateTime GenerateNetDateTime(byte[] Source) {
        DateTime TheDT = new DateTime(0);
        try
        {
            //Pad it out to 8 bytes (the maximum for this function):
            byte[] Temp = new byte[8];
            int Padding = 0;
            if (Source.Length < 8)
                Padding = (8 - Source.Length);
            // The bytes are copied to the end of Temp and the whole array is then reversed, which
            // gives the same big-endian reading as the integer methods. Example: {0x01, 0x02}
            // fills Temp[6] and Temp[7], reversal moves them to the front, and ReadInt64 gives 258
            // ticks.
            for (int i = 0; i + Padding < 8; i++)
                Temp[i + Padding] = Source[i];

            Array.Reverse(Temp);
            MemoryStream TheStream = new MemoryStream(Temp);
            BinaryReader BR = new BinaryReader(TheStream);
            long Num = BR.ReadInt64();
            // Zero ticks, or a full eight-byte input with the sign bit set, leaves TheDT at
            // DateTime(0).
            if (Num > 0 &&  Num < DateTime.MaxValue.Ticks)
                TheDT = new DateTime(Num);
        } catch (Exception e)
        {
            Console.WriteLine(e);
        }
        return TheDT;
    }

    /// <summary>
    /// Builds the captions and values for the big-endian reading. The hex is written in input
    /// order, two uppercase digits per byte. The labels are kept in fields.
    /// </summary>
    public GridSizer InfoSizer_BE(byte[] OriginalNumber) {
        GridSizer GI = new GridSizer(2, 2, 4, 4);
        HexLabel1 = new StaticText(this, "Hexadecimal:", wxDefaultPosition, wxDefaultSize, wxALIGN_RIGHT);
        U32_DecLabel1 = new StaticText(this, "32 Bit Unsigned Decimal (first 4 bytes only):", wxDefaultPosition, wxDefaultSize, wxALIGN_RIGHT);
        I32_DecLabel1 = new StaticText(this, "32 Bit Signed Decimal (first 4 bytes only):", wxDefaultPosition, wxDefaultSize, wxALIGN_RIGHT);
        U64_DecLabel1 = new StaticText(this, "64 Bit Unsigned Decimal (first 8 bytes only):", wxDefaultPosition, wxDefaultSize, wxALIGN_RIGHT);
        I64_DecLabel1 = new StaticText(this, "64 Bit Signed Decimal (first 8 bytes only):", wxDefaultPosition, wxDefaultSize, wxALIGN_RIGHT);
        DT_Label1 = new StaticText(this, ".NET DateTime (first 8 bytes only):", wxDefaultPosition, wxDefaultSize, wxALIGN_RIGHT);
        
        StringBuilder tempstr = new StringBuilder();
        foreach (byte b in OriginalNumber)
            tempstr.Append(b.ToString("X2"));

        HexLabel2 = new StaticText(this, tempstr.ToString(), wxDefaultPosition, wxDefaultSize, 0);

        // Each integer conversion clones its input before reversing it, so OriginalNumber is the
        // same for every call here and their order does not matter.
        U64_DecLabel2 = new StaticText(this, this.GenerateUInt64(OriginalNumber, true).ToString(), wxDefaultPosition, wxDefaultSize, 0);
        I64_DecLabel2 = new StaticText(this, this.GenerateInt64(OriginalNumber, true).ToString(), wxDefaultPosition, wxDefaultSize, 0);
        U32_DecLabel2 = new StaticText(this, this.GenerateUInt32(OriginalNumber, true).ToString(), wxDefaultPosition, wxDefaultSize, 0);
        I32_DecLabel2 = new StaticText(this, this.GenerateInt32(OriginalNumber, true).ToString(), wxDefaultPosition, wxDefaultSize, 0);
        
        DT_Label2 = new StaticText(this, this.GenerateNetDateTime(OriginalNumber).ToString(), wxDefaultPosition, wxDefaultSize, 0);

        // Items are added as caption, value pairs, and the grid sizer fills its cells left to
        // right, so each caption sits beside its value.
        GI.Add(HexLabel1, 1, wxGROW,0);
        GI.Add(HexLabel2, 1,wxGROW, 0);
        GI.Add(U32_DecLabel1, 1, wxGROW, 0);
        GI.Add(U32_DecLabel2, 1, wxGROW, 0);
        GI.Add(I32_DecLabel1, 1, wxGROW, 0);
        GI.Add(I32_DecLabel2, 1, wxGROW, 0);
        GI.Add(U64_DecLabel1, 1, wxGROW, 0);
        GI.Add(U64_DecLabel2, 1, wxGROW, 0);
        GI.Add(I64_DecLabel1, 1, wxGROW, 0);
        GI.Add(I64_DecLabel2, 1, wxGROW, 0);
        GI.Add(DT_Label1, 1, wxGROW, 0);
        GI.Add(DT_Label2, 1, wxGROW, 0);
        
        return GI;
    }
    
    /// <summary>
    /// Little-endian counterpart of InfoSizer_BE, with no DateTime entry. Inserting each byte's hex
    /// at the front reverses the order: input {0x01, 0x02} shows as 0201.
    /// </summary>
    public GridSizer InfoSizer_LE(byte[] OriginalNumber) {
        GridSizer GI = new GridSizer(2, 2, 4, 4);
        HexLabel1_LE = new StaticText(this, "Hexadecimal:", wxDefaultPosition, wxDefaultSize, wxALIGN_RIGHT);
        U32_DecLabel1_LE = new StaticText(this, "32 Bit Unsigned Decimal (first 4 bytes only):", wxDefaultPosition, wxDefaultSize, wxALIGN_RIGHT);
        I32_DecLabel1_LE = new StaticText(this, "32 Bit Signed Decimal (first 4 bytes only):", wxDefaultPosition, wxDefaultSize, wxALIGN_RIGHT);
        U64_DecLabel1_LE = new StaticText(this, "64 Bit Unsigned Decimal (first 8 bytes only):", wxDefaultPosition, wxDefaultSize, wxALIGN_RIGHT);
        I64_DecLabel1_LE = new StaticText(this, "64 Bit Signed Decimal (first 8 bytes only):", wxDefaultPosition, wxDefaultSize, wxALIGN_RIGHT);
        
        StringBuilder tempstr = new StringBuilder();
        foreach (byte b in OriginalNumber)
            tempstr.Insert(0, b.ToString("X2"));

        HexLabel2_LE = new StaticText(this, tempstr.ToString(), wxDefaultPosition, wxDefaultSize, 0);
        U64_DecLabel2_LE = new StaticText(this, this.GenerateUInt64(OriginalNumber, false).ToString(), wxDefaultPosition, wxDefaultSize, 0);
        I64_DecLabel2_LE = new StaticText(this, this.GenerateInt64(OriginalNumber, false).ToString(), wxDefaultPosition, wxDefaultSize, 0);
        U32_DecLabel2_LE = new StaticText(this, this.GenerateUInt32(OriginalNumber, false).ToString(), wxDefaultPosition, wxDefaultSize, 0);
        I32_DecLabel2_LE = new StaticText(this, this.GenerateInt32(OriginalNumber, false).ToString(), wxDefaultPosition, wxDefaultSize, 0);

        GI.Add(HexLabel1_LE, 1, wxGROW, 0);
        GI.Add(HexLabel2_LE, 1, wxGROW, 0);
        GI.Add(U32_DecLabel1_LE, 1, wxGROW, 0);
        GI.Add(U32_DecLabel2_LE, 1, wxGROW, 0);
        GI.Add(I32_DecLabel1_LE, 1, wxGROW, 0);
        GI.Add(I32_DecLabel2_LE, 1, wxGROW, 0);
        GI.Add(U64_DecLabel1_LE, 1, wxGROW, 0);
        GI.Add(U64_DecLabel2_LE, 1, wxGROW, 0);
        GI.Add(I64_DecLabel1_LE, 1, wxGROW, 0);
        GI.Add(I64_DecLabel2_LE, 1, wxGROW, 0);
        
        return GI;
    }
    
    //Constructor
    public NumericalDisplayDialog( byte[] OriginalNumber )
        :base( "Numerical Display", wxDefaultPosition, wxDefaultSize, wxDEFAULT_FRAME_STYLE )
    {
        
        // Both reading grids are built inside the Add calls, so their labels exist before Fit
        // measures the sizer.
        MainSizer = new BoxSizer( wxVERTICAL );
        MainSizer.Add(new StaticText(this, "Big Endian"),0,wxALIGN_CENTRE | wxALL, 4);
        MainSizer.Add(this.InfoSizer_BE(OriginalNumber),0, wxFIXED_MINSIZE, 0);
        MainSizer.Add(new StaticLine(this), 0, wxGROW, 0);
        MainSizer.Add(new StaticText(this, "Little Endian"), 0, wxALIGN_CENTRE | wxALL, 4);
        MainSizer.Add(this.InfoSizer_LE(OriginalNumber), 0, wxFIXED_MINSIZE, 0);
        OkButton = new Button( this, "OK" );
        MainSizer.Add( OkButton, 0, wxFIXED_MINSIZE | wxALIGN_CENTRE | wxALL, 5 );
        
        // Fit sizes the window to the sizer's minimum, and SetSizeHints stops it being resized
        // below that.
        MainSizer.Fit( this );
        MainSizer.SetSizeHints( this );
        this.AutoLayout = true;
        this.SetSizer( MainSizer );
        this.Layout();
        EVT_BUTTON(OkButton.ID, new EventListener(OnOK_Click));

    }

    /// <summary>
    /// The window is shown without a modal loop, so OK simply destroys it and no result goes back
    /// to the caller.
    /// </summary>
    protected void OnOK_Click( Object Sender, Event evt )
    {
        this.Destroy();
    }
    
}
