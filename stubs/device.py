#!/usr/bin/env python3
"""Stand-in for the controller devices on the serial line (the real devices are not rebuilt).

Opens a pseudo-terminal, links LINK to it and answers Modbus RTU as each SLAVE address given,
each with its own registers, as ../shared/device-protocol.md describes: 03 reads, 16 writes,
firmware blocks to 2000-2064 and the finish telegram to 1990-1992, whose image is written to
OUT/slave_<address>.bin when its length and CRC match and refused with exception 4 otherwise.
A device keeps only the first --flash bytes of an image. A line "SLAVE REGISTER VALUE" on
standard input changes a register, as a change made on the device itself. Runs until stopped.

    python3 stubs/device.py /dev/ttyUSB9 /tmp/firmware 2 4
"""
import argparse, os, select, signal, sys, tty


def crc16(data):
    crc = 0xFFFF
    for byte in data:
        crc ^= byte
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def with_crc(body):
    crc = crc16(body)
    return bytes(body) + bytes([crc & 0xFF, crc >> 8])


class device:
    def __init__(self, address, version, flash, out):
        self.address, self.flash, self.out = address, flash, out
        self.registers = {0: version}
        self.image = bytearray()

    def answer(self, frame):
        function, start, count = frame[1], frame[2] << 8 | frame[3], frame[4] << 8 | frame[5]
        if function == 3:
            words = [self.registers.get(start + i, 0) for i in range(count)]
            return with_crc(bytes([self.address, 3, 2 * count]) + b"".join(w.to_bytes(2, "big") for w in words))
        for i in range(count):
            self.registers[start + i] = frame[7 + 2 * i] << 8 | frame[8 + 2 * i]
        if start == 2000 and count == 65:
            offset = self.registers[2000] * 128
            if offset + 128 <= self.flash:
                self.image.extend(b"\xff" * (offset + 128 - len(self.image)))
                self.image[offset:offset + 128] = frame[9:9 + 128]
        elif start == 1990 and count == 3:
            length = self.registers[1990] << 16 | self.registers[1991]
            data = bytes(self.image[:length])
            if len(data) != length or crc16(data) != self.registers[1992]:
                return with_crc(bytes([self.address, 0x90, 4]))
            with open(os.path.join(self.out, "slave_%d.bin" % self.address), "wb") as image_file:
                image_file.write(data)
        return with_crc(frame[:6])


def frame_length(buf):
    """Length of the request at the start of buf, None while unknown, 0 for no request."""
    if len(buf) < 2 or (buf[1] == 16 and len(buf) < 7):
        return None
    return {3: 8, 16: 9 + buf[6] if len(buf) > 6 else 0}.get(buf[1], 0)


def main():
    parser = argparse.ArgumentParser(description=__doc__.split("\n")[0])
    parser.add_argument("link")
    parser.add_argument("out")
    parser.add_argument("slaves", nargs="+", type=int)
    parser.add_argument("--version", type=lambda text: int(text, 0), default=0x0105)
    parser.add_argument("--flash", type=int, default=65536)
    args = parser.parse_args()
    os.makedirs(args.out, exist_ok=True)
    devices = {a: device(a, args.version, args.flash, args.out) for a in args.slaves}
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    stdin = open(sys.stdin.fileno(), "rb", buffering=0)  # unbuffered: no line waits unseen by select
    inputs, buf = [master, stdin], b""
    try:
        while True:
            ready = select.select(inputs, [], [], 0.05)[0]
            if not ready:
                buf = b""  # a pause ends a frame: drop what is left of a broken one
            if stdin in ready:
                line = stdin.readline()
                if not line:
                    inputs.remove(stdin)
                elif len(line.split()) == 3:
                    address, register, value = (int(word, 0) for word in line.split())
                    devices[address].registers[register] = value & 0xFFFF
            if master in ready:
                buf += os.read(master, 4096)
            while frame_length(buf) and len(buf) >= frame_length(buf):
                frame, buf = buf[:frame_length(buf)], buf[frame_length(buf):]
                if frame[0] in devices and crc16(frame[:-2]) == frame[-2] | frame[-1] << 8:
                    os.write(master, devices[frame[0]].answer(frame))
            if frame_length(buf) == 0:
                buf = b""
    finally:
        os.remove(args.link)


if __name__ == "__main__":
    main()
