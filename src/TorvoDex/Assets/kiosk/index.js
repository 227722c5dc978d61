// bd: basa donme sn (0 = kapali), sl: 1 = slayt, ss: slayt sn.
var q = new URLSearchParams(location.search);
var bd = +(q.get('bd') || 60), sl = q.get('sl') === '1', ss = +(q.get('ss') || 10);
var sayfalar = [], no = 0, bdSaat, ssSaat;

function goster(n) {
  no = (n + sayfalar.length) % sayfalar.length;
  document.getElementById('baslik').textContent = sayfalar[no].baslik;
  document.getElementById('metin').textContent = sayfalar[no].metin;
}

// Her dokunus (ve basa donus) iki saati de yeniden baslatir.
function saatleriKur() {
  clearTimeout(bdSaat);
  clearInterval(ssSaat);
  if (bd > 0) bdSaat = setTimeout(function () { goster(0); saatleriKur(); }, bd * 1000);
  if (sl) ssSaat = setInterval(function () { goster(no + 1); }, ss * 1000);
}

document.getElementById('onceki').onclick = function () { goster(no - 1); };
document.getElementById('sonraki').onclick = function () { goster(no + 1); };
document.addEventListener('pointerdown', saatleriKur);

var istek = new XMLHttpRequest();
istek.open('GET', 'katalog-config.json');
istek.onload = function () {
  sayfalar = JSON.parse(istek.responseText).sayfalar;
  goster(0);
  saatleriKur();
};
istek.send();
