/*
 * Holds one transfer's slave id, start address, length, pointer buffer and success flag, cleared
 * at construction.
 */
using System;

class modb_tlg
{
    public int slave_id;

    public int start_addr;

    public int len;

    public unsafe short* buf;

    public bool transfer_ok;
    public String name;
    public unsafe modb_tlg()
    {
        this.buf = (short*)Module1.jw(256u);
        transfer_ok = false;
    }
}
