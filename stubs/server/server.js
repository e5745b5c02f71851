// Stand-in for the game server: answers the client's socket.io events, per room.
const { Server } = require('socket.io');

const PORT = Number(process.env.PORT) || 3000;
const ROAD_ITEMS = 100;
const ROAD_ITEM_HEIGHT = 10; // y of the objects: road item index times this
const WIN_SCORE = 100;

const io = new Server(PORT);
const rooms = new Map(); // name -> { name, map: { roadItems }, objects: [bonuses and obstacles] }
let nextPlayerId = 1;

const rand = (min, max) => min + Math.random() * (max - min);
const round1 = (v) => Math.round(v * 10) / 10;

// A closed smooth road (sum of two sines): starts and ends at 0, within ±90.
function makeRoom(name) {
  const a = 1 + Math.floor(rand(0, 3)), b = 2 + Math.floor(rand(0, 4));
  const roadItems = [];
  for (let i = 0; i < ROAD_ITEMS; i++) {
    const t = 2 * Math.PI * i / ROAD_ITEMS;
    roadItems.push({ position: Math.round(60 * Math.sin(a * t) + 30 * Math.sin(b * t)), type: 0 });
  }
  const objects = [];
  for (let i = 10; i < ROAD_ITEMS; i += 4) {
    const bonus = objects.length % 3 !== 2;
    objects.push({
      id: 1000 + objects.length,
      type: bonus ? 'bonus' : 'object',
      res: bonus ? 'map/Bonus' : 'map/Obstacle',
      name: '',
      position: { x: round1(roadItems[i].position * 0.075 + rand(-2, 2)), y: i * ROAD_ITEM_HEIGHT },
      rotation: 0,
    });
  }
  return { name, map: { roadItems }, objects };
}

const playersIn = (room) => [...io.sockets.sockets.values()].map((s) => s.data).filter((p) => p.room === room);
const scoreOf = (p) => ({ id: p.id, name: p.name, score: p.score });
const asObject = (p) => ({ id: p.id, type: p.ready.type, res: p.ready.res, name: p.name,
  position: { x: p.ready.x, y: p.ready.y }, rotation: p.ready.r });

io.on('connection', (socket) => {
  const p = socket.data = { id: 0, name: '', room: null, score: 0, ready: null };
  console.log(`connect ${socket.id}`);

  const sendScores = () => {
    socket.emit('player:score:update', scoreOf(p));
    io.to(p.room).emit('players:score:update', playersIn(p.room).map(scoreOf));
  };
  const leave = () => {
    if (!p.room) return;
    socket.to(p.room).emit('race:object:remove', { id: p.id });
    socket.leave(p.room);
    if (playersIn(p.room).length === 1) rooms.delete(p.room);
    p.room = null; p.ready = null; p.score = 0;
  };

  socket.onAny((event) => { if (event !== 'player:update' && event !== 'move') console.log(`${p.id || socket.id} ${event}`); });

  socket.on('player:login', (d) => {
    const name = String((d && d.name) || '');
    const ok = name.trim() !== '' && name.length <= 8;
    if (ok) { p.name = name; p.id = p.id || nextPlayerId++; }
    socket.emit('player:login', { status: ok, name, id: ok ? p.id : 0 });
  });
  socket.on('server:time', () => socket.emit('server:time', { time: String(Date.now()) }));
  socket.on('room:join', (d) => {
    leave();
    const name = String((d && d.name) || 'default');
    if (!rooms.has(name)) rooms.set(name, makeRoom(name));
    const room = rooms.get(name);
    const others = playersIn(name).filter((o) => o.ready).map(asObject);
    p.room = name;
    socket.join(name);
    socket.emit('room:join', { room: { name, map: room.map, objects: room.objects.concat(others) } });
  });
  socket.on('player:ready', (d = {}) => {
    if (!p.room) return;
    p.ready = d;
    socket.to(p.room).emit('race:object:add', asObject(p));
  });
  socket.on('player:update', (d = {}) => {
    if (!p.room) return;
    if (p.ready) Object.assign(p.ready, { x: d.x, y: d.y, r: d.r });
    socket.to(p.room).emit('player:update', { id: p.id, name: p.name, t: d.t, position: { x: d.x, y: d.y }, rotation: d.r });
  });
  socket.on('player:take:bonus', (d) => {
    const room = rooms.get(p.room);
    const i = room ? room.objects.findIndex((o) => o.id === (d && d.id) && o.type === 'bonus') : -1;
    if (i < 0) return;
    room.objects.splice(i, 1);
    io.to(p.room).emit('race:object:remove', { id: d.id });
    p.score += 10;
    sendScores();
  });
  socket.on('player:pass:line', () => {
    if (!p.room) return;
    p.score += 50;
    sendScores();
    if (p.score < WIN_SCORE) return;
    const players = playersIn(p.room).sort((x, y) => y.score - x.score);
    io.to(p.room).emit('game:finish:winner', players.map(scoreOf));
    players.forEach((o) => { o.score = 0; });
  });
  socket.on('player:die', () => {
    if (!p.room) return;
    socket.to(p.room).emit('player:dead', scoreOf(p));
    p.score = 0; p.ready = null;
    sendScores();
  });
  socket.on('room:leave', leave);
  socket.on('disconnecting', () => { leave(); console.log(`disconnect ${p.id || socket.id}`); });
  socket.on('move', (d) => (p.room ? socket.to(p.room) : socket.broadcast).emit('move', d));
});

console.log(`game server stand-in listening on port ${PORT}`);
